using UnityEngine;

/// <summary>
/// Turns the camera with the device: each frame its rotation is the gyroscope's attitude, taken
/// from the device's right-handed frame into Unity's left-handed one and tipped 90 degrees so that
/// a phone held upright looks ahead.
/// </summary>
public class CameraGyroscope : MonoBehaviour
{
    void Start()
    {
        Input.gyro.enabled = true;
        PleIQReminderPlayChallenge.usingGyroscope = true;
    }

    void Update()
    {
        Quaternion a = Input.gyro.attitude;
        transform.localRotation = Quaternion.Euler(90f, 0f, 0f) * new Quaternion(a.x, a.y, -a.z, -a.w);
    }
}
