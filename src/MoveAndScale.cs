/*
 * Grows an object from zero to its current scale while sliding it from p1 to p2 over
 * scalingDuration seconds, then removes the component.
 */
using UnityEngine;

public class MoveAndScale : MonoBehaviour
{

    public GameObject p1;
    public GameObject p2;
    public float movementSpeed;
    public float scalingDuration = 2f;
    private float startTime;
    private Vector3 initialScale;
    public bool go;
    Vector3 posyOBj2;
    // Start is called before the first frame update
    void Start()
    {

        initialScale = transform.localScale;
        startTime = Time.time;
    }

    /// <summary>
    /// Both objects must be passed, because Update reads their positions every frame once go is
    /// set.
    /// </summary>
    public void Set(GameObject pObj1=null , GameObject pObj2 = null)
    {
        p1 = pObj1;
        p2 = pObj2;
        initialScale = transform.localScale;
        startTime = Time.time;
        go = true;
    }

    // Update is called once per frame
    void Update()
    {

        if (go)
        {
    // Example: with scalingDuration 2, one second in gives t = 0.5, half scale at the midpoint.
    // Lerp clamps t, so the last frame lands exactly on p2.
    float t = (Time.time - startTime) / scalingDuration;
        transform.localScale = Vector3.Lerp(Vector3.zero, initialScale, t);
        transform.position = Vector3.Lerp(p1.transform.position, p2.transform.position, t);

        if (t >= 1)
        {
            // Destroys only this component; the object stays at p2 at full scale.
            Destroy(this);
        }

        }

    }
}
