/*
 * Attaches the camera as a child of a target at given local offsets, with Release detaching it.
 */
using UnityEngine;

public class SPI_Camera : MonoBehaviour {

    public static SPI_Camera instance;

    private void Awake () {
        instance = this;
    }

    public void Initialize (GameObject targetGameObject, Vector3 offPos, Vector3 offRot) {
        transform.SetParent (targetGameObject.transform);
        transform.localScale = Vector3.one;
        transform.localPosition = offPos;
        transform.localRotation = Quaternion.Euler (offRot);
    }

    public void Release () {
        transform.SetParent (null);
    }

}
