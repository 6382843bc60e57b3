/*
 * Points both EyeLook components at the same target object; a missing eye logs an error, and the
 * other eye is still updated.
 */
using UnityEngine;

public class CompanionEyes : MonoBehaviour {
    [Header ("EYES COMPANION")]
    public EyeLook eyeLeft;
    public EyeLook eyeRight;

    public void SetEyesTarget (GameObject obj) {
        if (eyeLeft!=null)
        {
            eyeLeft.target = obj;
        }
        else Debug.LogError("<eyes> - NULL eye left.");

        if (eyeRight!=null)
        {
            eyeRight.target = obj;
        }
        else Debug.LogError("<eyes> - NULL eye right.");
    }
}
