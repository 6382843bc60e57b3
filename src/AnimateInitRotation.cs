/*
 * Rotates the transform from the Euler rotation it had in Awake toward the rotation field over
 * duration seconds, shaping progress with LerpUtils.Lerp and rotationType, and can remove this
 * component when done. The stored start rotation is shared by the restart and by an animated
 * return that slerps from wherever the transform is back to it with an ease-out. Start and
 * RestartToInitialRotationAnimated stop the coroutine held in rotating before starting a new one;
 * RestartRotationAnimation starts one without storing it there.
 */
using UnityEngine;
using System.Collections;

public class AnimateInitRotation : MonoBehaviour {

	private Transform t;

	public float duration;
	public Vector3 rotation;		//Represent the rotation from the current one to the desiredVectorialRotation
	public LERP_TYPE rotationType;
	public bool destroyScriptOnFinish;

	private Vector3 initialRotation;

	private IEnumerator rotating;

	void Awake() {
		t = transform;
		initialRotation = t.rotation.eulerAngles;
	}


	void Start () {

		if (rotating != null)
			StopCoroutine (rotating);
		
		rotating = Rotate();
		StartCoroutine(rotating);
	}

	IEnumerator Rotate() {
		float interpolator = 0;

		while (interpolator < 1) {
			// A duration of zero makes the step infinite, so the loop ends after a single frame.
			interpolator += Time.deltaTime / duration;
			float time = LerpUtils.Lerp (interpolator, rotationType);
			// Euler angles are interpolated per axis, so an axis going from 350 to 10 passes
			// through 180 at the midpoint instead of taking the 20-degree path.
			t.rotation = Quaternion.Euler (Vector3.Lerp (initialRotation, rotation, time));
			yield return null;
		}
		if (destroyScriptOnFinish)
			Destroy (this);
	}

    //Rotates from one position to another with our current value
	public void RestartRotationAnimation(){
		// Snaps back to the stored start so the replay covers the full arc again.
		t.rotation = Quaternion.Euler (initialRotation);
		StartCoroutine (Rotate ());
	}

    //Rotates from the current position to our stored rotation
	public void RestartToInitialRotationAnimated(float animationDuration){

		if (rotating != null)
			StopCoroutine (rotating);

		rotating = RotateToInitialValue (animationDuration);
		StartCoroutine(rotating);
	}

	IEnumerator RotateToInitialValue(float animationDuration) {
		float interpolator = 0;
		var from = t.rotation;
		var to = Quaternion.Euler (initialRotation);
		while (interpolator < 1) {
			interpolator += Time.deltaTime / animationDuration;

			float time = LerpUtils.EaseOut(interpolator);
			t.rotation = Quaternion.Slerp (from,to, time); 
			yield return null;
		}
	}
}
