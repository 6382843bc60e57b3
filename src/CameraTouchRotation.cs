/*
 * Rotates this transform while the primary mouse button or touch is held. Yaw and pitch build up
 * from pointer motion, and any step that would reach an axis limit is rejected.
 */
using UnityEngine;

public class CameraTouchRotation : MonoBehaviour
{
    public float speedH = 2.0f;
    public float speedV = 2.0f;

    public float MAX_VERTICAL_ROTATION;
    public float MAX_HORIZONTAL_ROTATION;

    private float yaw = 0.0f;
    private float pitch = 0.0f;
    private Transform t;

    void Start()
    {
        t = transform;

    }

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            // A step is dropped whole rather than clamped, so with a limit of 30 yaw stays
            // strictly below 30 in size. With a limit of 0, that axis never moves.
            if (Mathf.Abs(yaw + speedH * Input.GetAxis("Mouse X")) < MAX_HORIZONTAL_ROTATION)
            {
                yaw += speedH * Input.GetAxis("Mouse X");
            }
            if (Mathf.Abs(pitch + speedV * Input.GetAxis("Mouse Y")) < MAX_VERTICAL_ROTATION)
            {
                pitch += speedV * Input.GetAxis("Mouse Y");
            }
            t.eulerAngles = new Vector3(pitch, yaw, 0.0f);

        }
    }
}
