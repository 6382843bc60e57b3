/*
 * Widens the camera when the screen is narrower than sourceAspectRatio, either by scaling the
 * orthographic size by the ratio or by widening the perspective FOV through the tangent of its
 * half-angle, and restores the captured values otherwise.
 */
using UnityEngine;

class CameraSizeFixer : MonoBehaviour
{
	Camera cam;
	public bool animatedSize = false;

	public float sourceAspectRatio = 1.0f; //16x9 for wide

	float sourceFov = 1.0f; // for perspective control
	float sourceSize = 1.0f; // for orthographic control

	void Start()
	{
		cam = GetComponent<Camera>();
		sourceFov = cam.fieldOfView;
		sourceSize = cam.orthographicSize;
	}

	void LateUpdate()
	{
		if ( cam == null ) return;

		if ( animatedSize ) sourceSize = cam.orthographicSize; // For animated Cams

		float aspectRatio = (float)Screen.width / Screen.height;
		if ( aspectRatio < sourceAspectRatio )
		{
			float ratio = sourceAspectRatio / aspectRatio;
			if ( cam.orthographic )
			{
				cam.orthographicSize = sourceSize * ratio;
			}
			else
			{
				// Example: FOV 60 and ratio 2 give tan 30° ≈ 0.577, doubled to 1.155; atan of that
				// is about 49.1°, so the FOV becomes about 98.2.
				float topEdge = Mathf.Tan( sourceFov * 0.5f * Mathf.PI / 180.0f );
				cam.fieldOfView = Mathf.Atan( topEdge * ratio ) * 2.0f * 180.0f / Mathf.PI;
			}
		}
		else
		{
			cam.orthographicSize = sourceSize;
			cam.fieldOfView = sourceFov;
		}
	}
}
