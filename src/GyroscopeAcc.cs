/*
 * Rotates the object each frame by the gyroscope's unbiased rotation rate, then pulls it toward
 * the accelerometer's gravity direction to curb drift. Start enables sensor compensation, sets a
 * 60 fps target and sets the shared PleIQReminderPlayChallenge.usingGyroscope flag.
 */
using UnityEngine;

public class GyroscopeAcc : MonoBehaviour
{
    public float rateMultiplier = 2.0f;
    private float initialYAngle = 0f;
    private float appliedGyroYAngle = 0f;
    private float accelerometer_fix_amount = 0.3f;
    private float calibrationYAngle = 0f;

    // Use this for initialization
    void Start()
    {
        Input.compensateSensors = true;
        
        Application.targetFrameRate = 60;
        PleIQReminderPlayChallenge.usingGyroscope = true;
    }

    // Update is called once per frame
    void Update()
    {
        // The X and Y rates are negated and scaled by rateMultiplier, and the Z rate is ignored.
        transform.Rotate(-Input.gyro.rotationRateUnbiased.x * rateMultiplier, -Input.gyro.rotationRateUnbiased.y * rateMultiplier, 0f);
        
        Vector3 zAxisUp = new Vector3(0.0f, -1.0f, 0.0f);
        Vector3 accelerationRaw = Input.acceleration;
        // normalize the raw acceleration so that it has a magnitude of 1
        if(accelerationRaw.magnitude > 0.0f)
        {
            accelerationRaw /= accelerationRaw.magnitude;
            Vector3 worldSpaceUp = transform.localToWorldMatrix.MultiplyVector(zAxisUp);
            // This is the angle in degrees, from 0 to 180, between the object's rotated down
            // vector and world down. The next angle is the same measure for the normalized
            // acceleration.
            float angleGyro = Mathf.Acos(Mathf.Clamp(Vector3.Dot(worldSpaceUp, zAxisUp), -1f, 1f)) * 180 / Mathf.PI;
            if (angleGyro < 0)
			{
				angleGyro += 360;
			}
            float angleAccel = Mathf.Acos(Mathf.Clamp(Vector3.Dot(accelerationRaw, zAxisUp), -1f, 1f)) * 180 / Mathf.PI;
            if (angleAccel < 0)
			{
				angleAccel += 360;
			}
            // The cross product gives the axis to tilt about. When the two vectors are parallel it
            // has zero length and no axis exists, so the correction is skipped.
            Vector3 cross = Vector3.Cross(zAxisUp, worldSpaceUp);
            if(cross.magnitude > 0.0f)
            {
                // Only 30 percent of the gap is applied per frame. For example, an accelerometer
                // angle of 30 and a gyro angle of 20 give a 3 degree rotation about that axis.
                float delta = angleAccel - angleGyro;
                // set the rotation of this object
                transform.Rotate(cross.normalized, delta * accelerometer_fix_amount, Space.World);
            }
        }


    }
}
