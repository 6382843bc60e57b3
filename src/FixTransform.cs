using UnityEngine;

/// <summary>
/// While enabled, holds this transform at the local pose it had when it was enabled, so
/// animation or parenting does not move it (the character's arms while it rides the chair).
/// </summary>
public class FixTransform : MonoBehaviour
{
    Vector3 localPosition;
    Quaternion localRotation;

    void OnEnable()
    {
        localPosition = transform.localPosition;
        localRotation = transform.localRotation;
    }

    void LateUpdate()
    {
        transform.localPosition = localPosition;
        transform.localRotation = localRotation;
    }
}
