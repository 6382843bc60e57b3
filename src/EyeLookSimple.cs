/*
 * Runs in the editor too and turns the transform to face target, using world down as its up, then
 * adds directionFix to the Euler angles. The local x and z angles are then clamped to within
 * maxAngle of zero.
 */
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 414, 219, 168


[ExecuteInEditMode]
public class EyeLookSimple : MonoBehaviour
{
    public Transform target;
    private Transform t;

    private Vector3 absRotationLimit;

    public Vector3 directionFix;

    public Vector3 rotationEuler;
    public float maxAngle;

    private void Awake()
    {
        t = transform;
    }

    void Update()
    {
        if (t != null && target != null)
        {
            Quaternion rotation = Quaternion.LookRotation(target.position-t.position, Vector3.down);

            t.rotation = Quaternion.Euler(rotation.eulerAngles + directionFix);

            // Public so the clamped angles show in the inspector.
            rotationEuler = t.localEulerAngles;

            // Local Euler angles lie in 0 to 360, so small values tilt one way and values near 360
            // the other; with maxAngle 30, 45 becomes 30, 300 becomes 330 and 350 is left alone.
            if (rotationEuler.x > maxAngle && rotationEuler.x < 180)
            {
                rotationEuler.x = maxAngle;
            }
            else if(rotationEuler.x > 180 && rotationEuler.x < 360-maxAngle)
            {
                rotationEuler.x = 360 - maxAngle;
            }

            if (rotationEuler.z > maxAngle && rotationEuler.z < 180)
            {
                rotationEuler.z = maxAngle;
            }
            else if(rotationEuler.z > 180 && rotationEuler.z < 360-maxAngle)
            {
                rotationEuler.z = 360-maxAngle;
            }

            

            t.localEulerAngles = rotationEuler;

        }
    }
}
