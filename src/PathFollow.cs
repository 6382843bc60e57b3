/*
 * A state that walks obj through the sequence of waypoints at vel units per second and turns it
 * toward its heading. Near the start and end of each leg, the heading blends toward the average of
 * the two adjoining leg directions. updatePathVars caches each leg's directions and blend
 * distance, and Update advances along the leg. When the last waypoint is reached, the state pops
 * itself from its parent and then runs callback.
 */
using UnityEngine;


public class PathFollow : OWS.State 
{
    public Animator    anim;
    public string      anim_state;
    public Vector3[]   sequence;
    public GameObject  obj;
    public float       rot_vel = 30f;
    public float       rot_blend_dis = .3f;

    private int si;
    private float vel;
    
    public OWS.VoidCallback callback;

    public PathFollow(GameObject ob, Vector3[] seq, float v, Animator a = null, string ast = "")
    {
        anim = a;
        anim_state = ast;
        
        sequence = seq;
        obj = ob;
        vel = v;
        
        // The first leg is measured from obj's position at construction time.
        updatePathVars();
    }

    Vector3 A_v;
    Vector3 AB2_v;
    float A_d;
    Vector3 prev_AB2_v;
    Vector3 A_p;
    
    /// <summary>
    /// Sets up the leg from obj's current position to sequence[si]. It must run each time si
    /// changes, because Update reads A_v, AB2_v, prev_AB2_v, A_d and A_p from it.
    /// </summary>
    void updatePathVars()
    {
        A_d = rot_blend_dis;
        
        A_v   = sequence[si] - obj.transform.position;
        float A_l = A_v.magnitude;
        if (A_l > 0)
        {
            A_v /= A_l;
        }

        // The blend distance is capped at half the leg length, so the start blend and the end
        // blend never overlap. For example, a 0.4 leg gives A_d 0.2 instead of 0.3.
        if (A_l * 0.5f < A_d)
        {
            A_d = A_l * 0.5f;
        }

        Vector3 B_v;
        if (si < sequence.Length - 1)
        {
            B_v = sequence[si + 1] - sequence[si];
        }
        else
        {
            // On the last leg there is no following segment, so the end blend aims along the leg
            // itself.
            B_v = A_v;
        }

        if (si > 0)
        {
            // The previous leg's end heading becomes this leg's start heading, so the facing is
            // continuous across the waypoint.
            prev_AB2_v = AB2_v;
        }
        else
        {
            prev_AB2_v = obj.transform.forward;
        }

        AB2_v = A_v + B_v;
        AB2_v /= AB2_v.magnitude;
        prev_AB2_v /= prev_AB2_v.magnitude;

        A_p = obj.transform.position;
    }
    
    public override void Update()
    {
        float dis = vel * Time.deltaTime;

        Vector3 AB_v = sequence[si] - obj.transform.position;
        
        Vector3 dest_v = A_v;
        
        // The blend weight grows from 0 to 1 while approaching the waypoint. With A_d 0.3 and 0.15
        // left, the heading is halfway between A_v and AB2_v.
        if (AB_v.magnitude < A_d)
        {
            dest_v = Vector3.Lerp(A_v, AB2_v, 1 - AB_v.magnitude / A_d);
        }
        
        Vector3 BA_v = A_p - obj.transform.position;
        // This is checked second, so near the leg start it overrides the end blend on very short
        // legs.
        if (BA_v.magnitude < A_d)
        {
            dest_v = Vector3.Lerp(A_v, prev_AB2_v, 1 - BA_v.magnitude / A_d);
        }

        // The step is clamped to this frame's distance. The frame that lands exactly on the
        // waypoint leaves a near-zero vector for the next frame, and that vector triggers the
        // advance.
        if (AB_v.magnitude > dis)
        {
            AB_v *= dis / AB_v.magnitude;
        }
        obj.transform.position += AB_v;

        // A waypoint counts as reached when no movement was needed this frame. Facing is left
        // unchanged then, because LookAt with a zero direction has nothing to aim at.
        if (AB_v.magnitude < 0.0001f)
        {
            si++;
            if (si == sequence.Length)
            {
                // The state is popped before callback runs, so the callback sees the owner without
                // this state and can push new ones.
                parent.PopState();
                if (callback != null)
                {
                    callback();
                }
            }
            else
            {
                updatePathVars();
            }
        }
        else
        {
            obj.transform.LookAt(obj.transform.position + dest_v);
        }
    }

    /// <summary>
    /// The animator bool is held true for as long as this state is active, and End clears it.
    /// </summary>
    public override void Start()
    {
        if (anim != null)
        {
            anim.SetBool(anim_state, true);
        }
    }
    
    public override void End()
    {
        if (anim != null)
        {
            anim.SetBool(anim_state, false);
        }
    }
}
