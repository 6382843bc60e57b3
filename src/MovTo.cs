/*
 * Moves this object in a straight line toward the point given to GoTo, at vel world units per
 * second, and runs the callback once when it arrives.
 */
using UnityEngine;


public class MovTo : MonoBehaviour
{
    public delegate void VoidCallback();

    private Vector3      target;
    private VoidCallback cb;
    private bool         mov;
    public float vel;
    
    void Start()
    {
    }

    public void GoTo(Vector3 tg, VoidCallback cab)
    {
        cb = cab;
        target = tg;
        mov = true;
    }

    void Update()
    {
        if (!mov)
            return;

        var d = target - transform.position;
        float dd = d.magnitude;

        bool nm = false;
        
        // A distance of 0.0001 or less counts as already arrived, which also keeps the normalising
        // division away from zero.
        if (dd > 0.0001)
        {
            d /= dd;
            
            // When the remaining distance fits within this frame's step, the object moves the
            // exact remainder and the move finishes. For example, with vel 2 and a deltaTime of
            // 0.02 the step is 0.04, so a remaining distance of 0.03 lands on the target.
            if (dd > Time.deltaTime * vel)
            {
                dd = Time.deltaTime * vel;
            }
            else
            {
                nm = true;
            }
            
            transform.position += d * dd;
        }
        else
        {
            nm = true;
        }
        
        if (nm)
        {
            mov = false;
            if (cb != null)
                cb();
        }
    }
}
