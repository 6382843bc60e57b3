using UnityEngine;
using System.Collections;
 
/// <summary>
/// Script that allows a camera to translate it's position to a new set position over time, using different Lerp methods.
/// </summary>
public class AnimateCamera : MonoBehaviour
{
	private Transform t;
	private IEnumerator zoom;

	private void Awake()
	{
		t = transform;
	}

	public void ZoomTo(Vector3 newPos, float seconds, LERP_TYPE movementType = LERP_TYPE.LINEAR)
	{
		// A new zoom replaces any running one, so two zooms never fight over the position.
		if ( zoom != null ) StopCoroutine( zoom );
		zoom = ZoomToRtn( newPos, seconds, movementType );
		StartCoroutine( zoom );
	}

	private IEnumerator ZoomToRtn(Vector3 newPos, float seconds, LERP_TYPE movementType)
	{
		// Starts from the current world position but writes localPosition, so both match only when
		// there is no parent offset.
		float interpolator = 0;
		Vector3 lastPos = t.position;
		while ( interpolator < 1f )
		{
			// seconds must be above zero; the last step may pass 1, and the result depends on
			// LerpUtils.Lerp with that value.
			interpolator += Time.deltaTime / seconds;
			float lerpedInterpolator = LerpUtils.Lerp( interpolator, movementType );
			t.localPosition = Vector3.Lerp( lastPos, newPos, lerpedInterpolator );
			yield return null;
		}
	}
}
