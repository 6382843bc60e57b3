/*
 * Turns left-button mouse drags into rotation of this object. Horizontal movement turns it about
 * the world Y axis and vertical movement tilts it about its own X axis, both scaled by
 * speed_multiplier. The static locked flag stops all input handling.
 */
using UnityEngine;

public class NoGyro : MonoBehaviour {
	public static bool locked = false;
	private float speed_multiplier = 0.25f;
	private Vector3 last_p;

	void Update () {
		if (NoGyro.locked)
			return;

		if (Input.GetMouseButtonDown (0)) {
			// Resetting on press stops the first drag frame from jumping by the distance moved
			// since the last drag.
			this.last_p = Input.mousePosition;
		}
		if (!Input.GetMouseButton (0))
			return;
		
		if (ChallengeController.instance.challengePlayed.Equals ("NAT_KIN_1_Recycle")) {
			this.LimitRotation ();
		} else {
			this.FreeRotation ();
		}
	}

	void LimitRotation ()
	{
		Vector3 d = Input.mousePosition - this.last_p;
		transform.Rotate (0, -d.x * this.speed_multiplier, 0, Space.World);
		transform.Rotate (d.y * this.speed_multiplier, 0, 0);

		// limitacion de inclinacion
		Vector3 up = transform.localToWorldMatrix.MultiplyVector (new Vector3 (0f, 1f, 0f));
		// When local up tips below the horizon, the object is turned back about n cross up by the
		// angle between up and its flat projection n. Example: up (0,-0.5,0.87) gives n (0,0,1),
		// dot 0.87 and a 30 degree turn, leaving up level. A near-zero dot, as when up points
		// straight down and n is zero, skips it.
		if (up.y < 0) {
			Vector3 n = up;
			n.y = 0;
			n = n.normalized;
			float dt = Vector3.Dot (n, up);
			if (dt < -0.99999f) {
				dt = -0.99999f;
			}
			if (dt > 0.99999f) {
				dt = 0.99999f;
			}
			if (Mathf.Abs (dt) > 0.00001f) {
				dt = Mathf.Acos (dt);
				Vector3 center = Vector3.Cross (n, up).normalized;
				transform.Rotate (center, -dt * 180 / Mathf.PI, Space.World);
			}
		}

		this.last_p = Input.mousePosition;
	}

	void FreeRotation ()
	{
		Vector3 d = Input.mousePosition - this.last_p;
		transform.Rotate (0, -d.x * this.speed_multiplier, 0, Space.World);
		transform.Rotate (d.y * this.speed_multiplier, 0, 0);
		this.last_p = Input.mousePosition;
	}
}
