/*
 * Drags this object along a chain of points by snapping it to the part of the chain nearest the
 * cursor on screen. The points are projected to screen once in Start, so later camera or point
 * moves do not affect which part of the chain is picked. While not dragged, the object slides
 * downhill within its current segment. cb fires while the end of the chain is reached, and on_md
 * and on_mu report the press and release.
 */
using UnityEngine;


public class MovControll1 : MonoBehaviour 
{
    public delegate void VoidCallback();

    /// <summary>
    /// The height difference a segment needs before the object slides.
    /// </summary>
    public float fall_diff = 0.1f;
    public float fall_vel  = 1f;

    private Vector2[] projected;

    public GameObject[] points;
    public Camera       cam;

    private int   current_point;
    private float current_t;
    public VoidCallback cb, on_md, on_mu;

    private bool drag;
	
    void Start () 
    {
        projected = new Vector2[points.Length];
        
        current_point = 0;
        current_t = 0;

        for (int i = 0; i < projected.Length; i++)
        {
            projected[i] = cam.WorldToScreenPoint(points[i].transform.position);
        }
    }

    /// <summary>
    /// Mouse events are ignored while the component is disabled.
    /// </summary>
    void OnMouseUp()
    {
        if (!enabled)
            return;
    
        drag = false;
        if (on_mu != null)   
            on_mu();
    }
    
    void OnMouseDown()
    {
        if (!enabled)
            return;
        
        drag = true;
        if (on_md != null)   
            on_md();
    }
	
    void Update () 
    {   
        if (drag)
        {
            Vector2 pp = Input.mousePosition;

            float mnv = 10000000;

            float bt = 0;

            for (int i = 0; i < projected.Length - 1; i++)
            {
                var v = projected[i + 1] - projected[i];
                // The cursor is projected onto each screen segment and clamped to it. A segment
                // from (0,0) to (100,0) with the cursor at (30,40) gives t 0.3 and a distance of
                // 40. The segment with the smallest distance wins.
                float t = Mathf.Clamp(Vector2.Dot(pp - projected[i], v) / Vector2.Dot(v, v), 0, 1);
                
                var w = Vector2.Lerp(projected[i], projected[i+1], t) - pp;
                float nv = w.magnitude;
                if (nv < mnv)
                {
                    current_point = i;
                    mnv = nv;
                    bt = t;
                }
            }

            current_t = bt;
            
            // This fires on every dragging frame that stays at 99% or more of the last segment,
            // not just once.
            if (bt >= 0.99f && current_point == projected.Length-2)
            {
                if (cb != null)
                    cb();
            }
            
            // The screen parameter t is reused directly on the world segment.
            transform.position = Vector3.Lerp(points[current_point].transform.position, 
                                              points[current_point + 1].transform.position,
                                              bt);
            
            transform.LookAt(points[current_point+1].transform);
        }
        else
        {
            // Sliding happens only within the current segment. t is clamped to 0 to 1, and the
            // object never moves to a neighbouring segment.
            float d = (points[current_point].transform.position - points[current_point + 1].transform.position).magnitude;
            var   p = points[current_point].transform.position.y - points[current_point+1].transform.position.y;
            
            if (p < -fall_diff)
            {
                // Dividing by the segment length turns fall_vel into a change of t. For a segment
                // of length 2, with fall_vel 1 and a deltaTime of 0.02, t changes by 0.01 per
                // frame.
                current_t = Mathf.Max(0, current_t - fall_vel * Time.deltaTime / d);
            }
            else if (p > fall_diff)
            {
                current_t = Mathf.Min(1, current_t + fall_vel * Time.deltaTime / d);
            }
            
            transform.position = Vector3.Lerp(points[current_point].transform.position,
                                              points[current_point + 1].transform.position,
                                              current_t);
            transform.LookAt(points[current_point+1].transform);
        }
    }
}
