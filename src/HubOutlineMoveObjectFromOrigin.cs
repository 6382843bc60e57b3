/*
 * On Start, records the object's world position, jumps to the parent's local origin, then each
 * frame moves back toward the recorded point at velocity units per second, stopping once closer
 * than 0.001.
 */
using UnityEngine;

public class HubOutlineMoveObjectFromOrigin : MonoBehaviour
{
    public float velocity;

    Vector3 originalPos;
    public bool run;

    public void Start()
    {

        originalPos = transform.position;
        transform.localPosition = new Vector3(0, 0, 0);
        run = true;
    }

    private void Update()
    {
        if (run)
        {
            transform.position = Vector3.MoveTowards(transform.position, originalPos, velocity * Time.deltaTime);

            if (Vector3.Distance(transform.position, originalPos) < 0.001f)
            {
                run = false;

            }
        }
    }
}
