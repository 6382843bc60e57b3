/*
 * Stretches a link between two points by placing it at A facing B, scaling the tail by the
 * distance and placing the head at the midpoint.
 */
using UnityEngine;

public class LetterLink : MonoBehaviour {
    public float lmul = 1f;
    public float rad = 1f;

    public GameObject head;
    public GameObject tail;

	public void SetPoints(Vector3 A, Vector3 B)
	{
        transform.position = A;
        transform.LookAt(B);
		transform.localScale = new Vector3 (1, 1, 1);
        // With points 4 apart, lmul 1 and rad 1, the tail scales to (1,4,1) and the head sits at
        // local z 2 with scale (4,12,4).
        float dist = (A - B).magnitude;

        tail.transform.localScale = new Vector3(rad, dist * lmul, rad);
		head.transform.localPosition = new Vector3(0, 0, dist * 0.5f);
		head.transform.localScale = new Vector3(rad * 4, rad * 4 * 3, rad * 4);
	}
}
