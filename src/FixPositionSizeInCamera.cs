/*
 * Wraps this object in a new Character object parented to camera3D. That parent is scaled by four
 * times the camera's viewport width, for example 2 for a width of 0.5, and placed at (3, -3, 10).
 */
using UnityEngine;

public class FixPositionSizeInCamera : Experience {
    [Header ("FixPositionSizeInCamera")]
    public GameObject camera3D;

	// Use this for initialization
	void Start () {
        SetScale(gameObject, 1f, 1f ,1f);
        SetPosition(gameObject, 0f, 0f, 0f);
        SetRotation(gameObject, 8f, 180f, 0f);

        GameObject go = new GameObject("Character");
        SetParent(gameObject, go, false);
        SetParent(go, camera3D, false);
        
        float sizeGo = camera3D.GetComponent<Camera>().rect.width * 4f;
        SetScale(go, sizeGo, sizeGo, sizeGo);
        SetPosition(go, 3f, -3f, 10f);

        SetRotation(go, 0f, 15f, 0f);
	}
}
