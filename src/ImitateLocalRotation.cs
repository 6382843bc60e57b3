/*
 * Copies t's local rotation onto this transform in LateUpdate, after that frame's Update calls
 * have run.
 */
using UnityEngine;

public class ImitateLocalRotation : MonoBehaviour
{
    public Transform t;

    private void LateUpdate()
    {
        transform.localRotation = t.localRotation;
    }
}
