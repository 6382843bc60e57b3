/*
 * Lets the user drag this object with the primary mouse button. The drag moves across a plane that
 * passes through the object and faces along the camera's forward axis. Each frame, the pointer is
 * projected onto that plane. While dragging, the object moves by the pointer's change since the
 * last frame. Its local position is then clamped to max_distance from the parent's origin.
 */
using UnityEngine;

public class Wand : MonoBehaviour
{
    private float max_distance = 4f;

    private bool drag = false;
    Vector3 lp;

    void Update()
    {
        var p = projectPointer(Camera.main);

        // Dragging is applied before the button check, so on the press frame only lp is recorded;
        // movement starts on the next frame without a jump.
        if (drag)
        {
            transform.position = transform.position + (p - lp);
            var lp2 = transform.localPosition;
            if (lp2.magnitude > max_distance)
            {
                // For example, a local position of length 5 is scaled by 4/5 to length 4.
                lp2 *= max_distance / lp2.magnitude;
            }
            transform.localPosition = lp2;
        }
        if (Input.GetMouseButtonDown(0))
        {
            drag = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            drag = false;
        }
        lp = p;
    }

    private Vector3 projectPointer(Camera c)
    {
        if (c == null)
        {
            return Vector3.zero;
        }
        Ray ray = c.ScreenPointToRay(Input.mousePosition);
        // The plane normal is the camera's forward axis. d places the plane through the object,
        // and t1 is the ray's distance to that plane.
        Vector3 down = c.transform.localToWorldMatrix.MultiplyVector(new Vector3(0, 0, 1));
        float d = -Vector3.Dot(down, this.transform.position);
        float t1 = -(Vector3.Dot(ray.origin, down) + d) / Vector3.Dot(ray.direction, down);

        return ray.origin + ray.direction * t1;
    }
}
