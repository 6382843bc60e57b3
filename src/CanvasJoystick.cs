using UnityEngine;

/// <summary>
/// Canvas that carries the on-screen Joystick while a joystick-driven object (the windsurfer) is
/// in play; instance is set only while it exists.
/// </summary>
public class CanvasJoystick : MonoBehaviour
{
    public static CanvasJoystick instance;

    public Joystick joystick;

    void Awake()
    {
        instance = this;
        if (joystick == null)
        {
            joystick = GetComponentInChildren<Joystick>(true);
        }
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public Vector2 GetAxis()
    {
        return new Vector2(joystick.X, joystick.Y);
    }
}
