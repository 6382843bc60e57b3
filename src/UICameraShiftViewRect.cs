/*
 * Crops a camera's view by a normalized offset without rescaling the image, so content slides off
 * one edge instead of squeezing. OnPreRender applies the public offset every frame.
 * SetPositionInCamera shrinks the viewport rect and scales the projection matrix back up to match.
 */
using UnityEngine;

public class UICameraShiftViewRect : MonoBehaviour {

	public Vector2 offset;

	// use this to animates the offset

	#region Monobehaviour	

	void OnPreRender () {
		SetPositionInCamera (offset);
	}

	#endregion

	#region Own

	public void SetPositionInCamera (Vector2 offset)
	{
		Rect rec = new Rect (0,0,1,1);
		Vector2 dir = Vector2.one;
		if (offset.y >= 0) {
			rec.height = 1 - offset.y;
			dir.y = 1;
		} else {
			rec.y = -offset.y;
			rec.height =  1 + offset.y;
			dir.y = -1;
		}
		
		if (offset.x >= 0) {
			rec.width = 1 - offset.x;
			dir.x = 1;
		} else {
			rec.x = -offset.x;
			rec.width =  1 + offset.x;
			dir.x = -1;
			
		}
		// Keeps the divisions by width and height below finite when an offset of 1 or -1 would
		// shrink a side to nothing.
		if (rec.width == 0) rec.width = 0.001f;
		if (rec.height == 0) rec.height = 0.001f;
		
		// The rect is reset to full screen before ResetProjectionMatrix, so the base projection
		// keeps the full-screen aspect and not the cropped one.
		this.gameObject.GetComponent<Camera> ().rect = new Rect (0, 0, 1, 1);
		this.gameObject.GetComponent<Camera> ().ResetProjectionMatrix ();
		Matrix4x4 camMatrix = this.gameObject.GetComponent<Camera> ().projectionMatrix;
		
		this.gameObject.GetComponent<Camera> ().rect = rec;
		// For offset.x = 0.5 the width is 0.5, so x is scaled by 2 and shifted by 1*(1-2) = -1,
		// and clip x' = 2x - 1 fills the half-width viewport.
		Matrix4x4 m = Matrix4x4.TRS (new Vector3 (dir.x * (1 - 1 / rec.width), dir.y * (1 - 1 / rec.height), 0), Quaternion.identity, new Vector3 (1 / rec.width, 1 / rec.height, 1));
		this.gameObject.GetComponent<Camera> ().projectionMatrix = m * camMatrix;
	}
	
	#endregion
}
