/*
 * Moves an object toward a target set by GoTo, then sidesteps residues that are too close to it on
 * the ground plane.
 */
using UnityEngine;

namespace NAT_KIN_1_Recycle {
public class Displacer : MonoBehaviour {

	public float		max_vel = 1.0f;
	public float		near_th = 1.0f;
	public float		sep_vel = 1.0f;

	private Vector3		target;
	public Trash[]		residues;

	public Challenge_NAT_KIN_1_Recycle	par;

	void Start () {
		target = transform.position;
	}

	public void GoTo(Vector3 tg) {
		target = tg;
	}

	void Update () {
		Vector3		D = target - transform.position;
		float	dist = D.magnitude;
		if (dist > near_th) {
			// Moves at most max_vel per second and stops near_th short: at dist 1.2 with near_th 1
			// it moves 0.2.
			float	a = Mathf.Min (dist - near_th, max_vel * Time.deltaTime);
			D = D.normalized * a;
			transform.position += D;
		}

		// Separation Movement
		Vector3 OD = new Vector3(D.z, D.y, -D.x);
		OD = OD.normalized;

		// OD is D turned a quarter turn about the vertical axis. The object is pushed along it,
		// away from each residue nearer than par.min_residue_distance.
		for (int i = 0; i < residues.Length; ++i) {
			Trash	res = residues [i];
			
			if (res) {
				Vector3		ID = res.transform.position -
						transform.position;
				ID.y = 0.0f;
				if (ID.magnitude < par.min_residue_distance) {
					if (Vector3.Dot (OD, 
							 transform.position -
							 res.transform.position) < 0.0f) {
						transform.position -=
								OD * sep_vel * Time.deltaTime;
					} else {
						transform.position += 
								OD * sep_vel * Time.deltaTime;
					}
				}
			}
		}
	}
}
}
