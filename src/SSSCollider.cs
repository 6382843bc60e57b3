/*
 * Keeps the collider and the hl object from looking smaller than min_radius, since the radius over
 * distance is clamped up to min_radius.
 */
using UnityEngine;

public class SSSCollider : MonoBehaviour {

	public float min_radius;
	private float rad;
	private SphereCollider sc;
	public GameObject hl;

	// Use this for initialization
	void Start () {
		sc = GetComponent<SphereCollider> ();
		rad = sc.radius;	
	}
	
	// Update is called once per frame
	void Update () {
		float d = Vector3.Distance (Camera.main.transform.position,transform.position);
		float fac = rad / d;
		// Radius 1 at distance 20 gives 0.05, and with min_radius 0.1 the radius becomes 2.
		if (fac < min_radius) {
			fac = min_radius;
		}
		sc.radius = fac*d;

		if (hl != null) {
			hl.transform.localScale = Vector3.one * fac * d;
		}
	}
}
