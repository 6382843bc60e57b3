/*
 * Pulls its object back to the local position it had at Start, using a position-based spring on
 * each fixed step.
 */
using UnityEngine;

public class PBDSpring: MonoBehaviour
{
    public float Ks = 0.99f;
    public float Kd = 0.0001f;

    Vector3 init_pos;
    Vector3 V;

    void Start()
    {
        init_pos = transform.localPosition;
    }

    void FixedUpdate()
    {
        Vector3 cp = transform.localPosition;
        V *= 1.0f-Kd;

        Vector3 np = cp + V*Time.fixedDeltaTime;
        // Ks of 0.99 removes 99% of the remaining offset per step, so a 0.1 push with zero speed
        // is down to 0.001 after one step.
        np += (init_pos - np)*Ks;

        V = (np-cp)/Time.fixedDeltaTime;
        transform.localPosition = np;
    }
}
