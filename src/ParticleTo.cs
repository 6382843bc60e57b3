/*
 * Each frame, every live particle is moved from this object toward target in proportion to how
 * much of its lifetime has passed. It is also pushed sideways by a fixed random vector crossed
 * with the direction and scaled by r.
 */
using UnityEngine;

public class ParticleTo : MonoBehaviour {
	ParticleSystem ps;
	public Vector3 target;
	public float r = 1;
	Vector3[] rv;

	// Use this for initialization
	void Start () {
		ps = this.GetComponent<ParticleSystem>();
		rv = new Vector3[100];
		for (int i = 0; i < rv.Length; ++i) {
			rv[i] = new Vector3(Random.value * 2 - 1,Random.value * 2 - 1,Random.value * 2 - 1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 dir = this.target - this.transform.position;
		Vector3 ndir = dir.normalized;

		ParticleSystem.Particle[] parts = new ParticleSystem.Particle[1000];
		int count = ps.GetParticles (parts);
		for (int i = 0; i < count; ++i) {
			Vector3 rd = Vector3.Cross(rv[i%rv.Length], ndir);
			// n runs from 0 at birth to 1 at death: with 3 of 4 seconds left, n = 0.25, so the
			// particle sits a quarter of the way to target.
			float n = (1 - (parts[i].remainingLifetime / parts[i].startLifetime));
			parts[i].position = this.transform.position + dir * n + rd * r;

		}
		ps.SetParticles (parts, count);
	}
}
