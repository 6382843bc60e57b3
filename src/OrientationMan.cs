/*
 * On start, stops the challenge reminder, adds mouse-drag rotation and picks an orientation
 * source, using the gyroscope when present and CompassJNI when supported.
 */
using UnityEngine;

public class OrientationMan : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
		PleIQReminderPlayChallenge.dontResetUntilClose = true;
		PleIQReminderPlayChallenge.reminderPlayChallengeStop = true;
		gameObject.AddComponent<NoGyro>();

		if (SystemInfo.supportsGyroscope) {
			Input.gyro.enabled = true;
			if (CompassJNI.isSupported()) {
				this.gameObject.AddComponent<CameraGyroscope> ();
			} else {
				this.gameObject.AddComponent<GyroscopeAcc> ();
			}
		} else {
			if (CompassJNI.isSupported()) {
				this.gameObject.AddComponent<CompassJNI> ();
			}
		}
    }
}
