/*
 * Lets an object be dragged with the mouse, either at its own depth or on a camera-facing plane,
 * and reports press, drag and release through callbacks. Start waits one second before caching the
 * transform, scales and home position; until then OnMouseDrag and OnMouseUp do nothing. Coroutines
 * ease the scale to clickedScale on press and back on release, and ReturnToInitialPosition eases
 * the object home; starting either kind stops the one already running. On release it records the
 * 2D hits at the cursor and, when rayTarget is set, 3D hits for callers to read.
 */
using System;
using System.Collections;
using UnityEngine;

public class Drag3DSimple : MonoBehaviour
{
	[HideInInspector]
	public Transform t;
	Vector3 mousePos;

	public WorldPerspective worldPerspective;

	/// <summary>
	/// Previous mouse click info 2D
	/// </summary>
	public RaycastHit2D[] lastHits2D;
	
	/// <summary>
	/// Previous mouse click info 3D raycast
	/// </summary>
	public RaycastHit[] lastHits3D;

	public Action<Drag3DSimple> actionOnMouseUp;
	public Action<Drag3DSimple> actionOnMouseDown;
	public Action<Drag3DSimple> actionOnMouseDrag;

	public string id;

	public float scalePercentageOnClick = 1;
	public bool scaleOnClick = false;
	Vector3 initialScale, clickedScale;

	Vector3 initialPosition;

	IEnumerator Start()
	{
        yield return new WaitForSeconds(1f);
		t = transform;
		initialScale = t.localScale;
		// clickedScale is fixed here, so changing scalePercentageOnClick afterwards has no effect.
		clickedScale = initialScale * scalePercentageOnClick;
		initialPosition = t.position;
        
	}

	private void OnMouseDown()
	{
		if ( scaleOnClick )
		{
			if ( scaleAnimation != null ) StopCoroutine( scaleAnimation );
			scaleAnimation = AnimateScaleOnClick();
			StartCoroutine( scaleAnimation );
		}

		if ( actionOnMouseDown != null ) actionOnMouseDown( this );

		// Pressing cancels any glide back home, so the glide does not fight the drag.
		if ( interpolatingMovement != null ) StopCoroutine( interpolatingMovement ); 
		
	}

	public bool perspectiveProjection = false;
	/// <summary>
	/// Setting rayTarget makes OnMouseUp and Trigger3DRaycast cast 3D rays.
	/// </summary>
	public void SetRayZPos(Transform rayTarget) {
		customRayZPos = true;
		this.rayTarget = rayTarget;
	}
	[HideInInspector]
	public bool customRayZPos = false;
	public Transform rayTarget;

	private void OnMouseDrag()
	{
		if ( t == null ) return;

		mousePos = Input.mousePosition;
		if(!perspectiveProjection){
			// The z of the world point is discarded and replaced, so on this path the object moves
			// only in x and y.
			Vector3 newPosition = Camera.main.ScreenToWorldPoint( new Vector3( mousePos.x, mousePos.y, Camera.main.transform.position.z - t.position.z ) );
			newPosition.z = t.position.z;
			t.position = newPosition;
		} else {
			t.position = GetWorldPositionOnPlane(mousePos, t.position);
		}
		if ( actionOnMouseDrag != null ) actionOnMouseDrag( this ); // Notify drag event

	}

	private IEnumerator scaleAnimation;
	private void OnMouseUp()	
	{
		if ( t == null ) return;

		lastHits2D = Physics2D.RaycastAll( Camera.main.ScreenToWorldPoint( new Vector3( mousePos.x, mousePos.y, Camera.main.transform.position.z - t.position.z ) ), Vector2.zero );
		// The 3D rays start on a plane through a point 0.25 units from rayTarget toward the
		// camera, and run 100 units along the object's forward.
		if(rayTarget != null) lastHits3D = Physics.RaycastAll(GetWorldPositionOnPlane(mousePos, rayTarget.position - Camera.main.transform.forward * 0.25f), t.forward, 100);

		if ( actionOnMouseUp != null ) actionOnMouseUp( this ); // Notify UP events register

		if ( scaleOnClick )
		{
			if ( scaleAnimation != null ) StopCoroutine( scaleAnimation );
			scaleAnimation = ResetScale();
			StartCoroutine( scaleAnimation );
		}


	}

	public void Trigger3DRaycast() {
		// Works like the release raycast but places the plane one full unit toward the camera,
		// using the last recorded mouse position.
		if(rayTarget != null) lastHits3D = Physics.RaycastAll(GetWorldPositionOnPlane(mousePos, rayTarget.position - Camera.main.transform.forward), t.forward, 100);
	}

	private IEnumerator AnimateScaleOnClick()
	{
		float interpolator = 0;
		float duration = 0.25f;
		while ( interpolator < 1f )
		{
			interpolator += Time.deltaTime / duration;
			float lerpedInterpolator = LerpUtils.EaseOut( interpolator );
			if(t != null) t.localScale = Vector3.Lerp( initialScale, clickedScale, lerpedInterpolator );
			yield return null;
		}
	}

	private IEnumerator ResetScale()
	{
		float interpolator = 0;
		float duration = 0.1f;
		while ( interpolator < 1f )
		{
			interpolator += Time.deltaTime / duration;
			float lerpedInterpolator = LerpUtils.EaseOut( interpolator );
			if(t != null) t.localScale = Vector3.Lerp( clickedScale, initialScale, lerpedInterpolator );
			yield return null;
		}
	}

	public void ReturnToInitialPosition()
	{
		if ( interpolatingMovement != null ) StopCoroutine( interpolatingMovement );
		interpolatingMovement = InterpolateToInitialPosition();
		StartCoroutine( interpolatingMovement );
	}

	private IEnumerator InterpolateToInitialPosition()
	{
		float interpolator = 0;
		float duration = 0.125f;
		Vector3 currentPosition = t.position;
		while ( interpolator < 1f )
		{
			interpolator += Time.deltaTime / duration;
			float lerpedInterpolator = LerpUtils.EaseOut( interpolator );
			if(t != null) t.position = Vector3.Lerp( currentPosition, initialPosition, lerpedInterpolator );
		    yield return null;
		}
		// Snaps to the exact home position after the loop, whatever the last eased step produced.
		t.position = initialPosition;
	}

	public void UpdateInitialPosition(Vector3 newPos)
	{
		initialPosition = newPos;
	}

	private IEnumerator interpolatingMovement;

	public Vector3 GetWorldPositionOnPlane(Vector3 screenPosition, Vector3 worldPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPosition);
		Plane xy = new Plane(Camera.main.transform.forward, worldPos);
		float distance;
		// If the ray is parallel to the plane, distance stays 0 and the ray's origin is returned.
		xy.Raycast(ray, out distance);
		return ray.GetPoint(distance);
	}
}
