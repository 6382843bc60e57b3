/*
 * Each LateUpdate pins a finger to its starting local position and starting X/Y rotation, keeping
 * only its current Z rotation.
 */
using UnityEngine;

public class RobotArmFinger : MonoBehaviour
{
    private Rigidbody fingerRB;
    private Vector3 initialRotation;
    private Vector3 initialPosition;

    private Transform t;

    private void Start()
    {
        t = transform;
        fingerRB = GetComponent<Rigidbody>();
        initialRotation = t.rotation.eulerAngles;

        initialPosition = t.localPosition;
    }

    private void LateUpdate()
    {
        initialRotation.z = t.rotation.eulerAngles.z;
        t.rotation = Quaternion.Euler(initialRotation);
        t.localPosition = initialPosition;
    }
}
