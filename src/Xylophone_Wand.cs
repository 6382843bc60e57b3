using UnityEngine;

/// <summary>
/// Lets the pointer drag this object across a plane facing the camera, while keeping it within
/// max_distance of its parent's origin.
/// </summary>
public class Xylophone_Wand : MonoBehaviour
{
    private bool drag = false;
    private Vector3 lp;     // last pointer position
    float max_distance = 4f;

    void Update()
    {
        // The pointer is projected every frame, not only while dragging, so lp is current when a
        // drag starts and the first drag frame moves by zero.
        Vector3 pp = projectPointer(Camera.main);
        if (drag)
        {
            transform.position += (pp - lp);     // do it first to let constrain do its job
            Vector3 p = transform.localPosition;
            if (p.magnitude > max_distance)
            {
                // Pulls the point back onto the sphere of radius max_distance. For example, local
                // (6,0,8) has length 10 and becomes (2.4,0,3.2).
                p *= max_distance / p.magnitude;
            }
            transform.localPosition = p;
        }
        if (Input.GetMouseButtonDown(0))
        {
            drag = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            drag = false;
        }
        lp = pp;
    }

    Vector3 projectPointer(Camera c)
    {
        Ray r = c.ScreenPointToRay(Input.mousePosition);
        Vector3 n = c.transform.localToWorldMatrix.MultiplyVector(new Vector3(0, 0, 1)); // normal vector of projecting plane
        // The plane passes through the wand's current position, so the pointer moves the wand at
        // its own depth.
        float d = -Vector3.Dot(n, transform.position);                                   // distance of the plane from origin
        float t = -(Vector3.Dot(r.origin, n) + d) / Vector3.Dot(r.direction, n);         // parametric distance of intersection with the plane
        return r.origin + r.direction * t;                                              // intersection point
    }
}
