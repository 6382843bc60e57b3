/*
 * Moves an object in local space from posA to posB at speed units per second while run is set, and
 * can grow it from zero scale back toward its starting x scale. SetPosition must be called first.
 * On arrival, FixedUpdate destroys the whole object or only this component.
 */
using UnityEngine;

public class MoveObjectAB : MonoBehaviour
{
    public Vector3 posA;
    public Vector3 posB;
    public bool run;
    public float speed = .5f;

    private float secondsCicle = 2f;
    private float originalScale;
    private float newScale;

    private bool changeScale;
    private bool destroyObj;

    public void SetPosition(Vector3 pA, Vector3 pB, float s, bool changeScale = true, bool destroyObj = false) {
        posA = pA;
        posB = pB;
        speed = s;
        transform.localPosition = pA;
        originalScale = transform.localScale.x;
        this.changeScale = changeScale;
        this.destroyObj = destroyObj;

        if(changeScale) {
            transform.localScale = Vector3.zero;
        }
    }

    private void FixedUpdate() {
        if (run) {
            transform.localPosition = Vector3.MoveTowards (transform.localPosition, posB, Time.deltaTime * speed);

            if (changeScale) {
                if (transform.localScale.x <= originalScale) {
                    ChangeScale (secondsCicle);
                }
            }

            if (transform.localPosition == posB) {
                if(destroyObj) {
                    Destroy(gameObject);
                }
                else
                    Destroy (this);
            }
        }
    }

    private void ChangeScale(float seconds) {
        // Inside FixedUpdate, Time.deltaTime is the fixed step, so scale grows by 1 every
        // secondsCicle seconds: with a 0.02 step it adds 0.01 per call.
        newScale = transform.localScale.x + 1 * (Time.deltaTime/seconds);
        transform.localScale = new Vector3 (newScale, newScale, newScale);
    }
}
