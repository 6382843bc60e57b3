/*
 * Places an arrow at A facing B, with the tail stretched by lmul along the length and the head at
 * B.
 */
using UnityEngine;

public class SpaceArrow : MonoBehaviour {

	public GameObject head;
	public GameObject tail;
	public float lmul = 1f;
	public float rad = 1f;

	public void SetPoints (Vector3 A,Vector3 B,float fac = 1) {
		// A fac below 1 shrinks both ends toward the midpoint: fac 0.5 on A 0 and B 10 gives 2.5
		// and 7.5.
		if (fac < 1) {
			// reescalar
			Vector3 c = (A+B) * 0.5f;
			A = (A - c) * fac + c;
			B = (B - c) * fac + c;
		}

		transform.position = A;
		transform.LookAt (B);
		transform.localScale = new Vector3 (1, 1, 1);

		float l = (A - B).magnitude;

		tail.transform.localScale = new Vector3(rad,l * lmul,rad);
		head.transform.localPosition = new Vector3 (0, 0, l);
		head.transform.localScale = new Vector3 (rad * 4, rad * 4, rad * 4);

	}
}
