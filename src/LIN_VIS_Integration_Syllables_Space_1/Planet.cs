/*
 * Holds a planet's id, its 3D syllable, and the syllable index and clip chosen for the current
 * target. SyllableInView reports whether that syllable can be seen from a point.
 */
using UnityEngine;

namespace LIN_VIS_Integration_Syllables_Space_1 {
	public class Planet : MonoBehaviour {
		public string id;
		public Syllable3D syllable;

		public int syllableIndex;

		[HideInInspector]
		public AudioClip syllableClip;

		public float radius = 1;
		public float hidingThreshold = 0.1f;

		void OnDrawGizmosSelected() {
			Gizmos.color = Color.yellow;
			Gizmos.DrawWireSphere(transform.position, radius);
		}

		public bool SyllableInView(Vector3 origin) {
			var c = transform.position - origin;
			var syllradius = radius - syllable.size / 2;

			var distSqr = c.magnitude;
			// These steps give the cosine of the cone tangent to a sphere of radius r = radius -
			// size/2, which is sqrt(d²-r²)/d; for d = 5 and r = 3 that is 0.8. The syllable counts
			// as visible if it lies outside that cone or on the side facing origin.
			var val = (distSqr * distSqr - syllradius * syllradius)/distSqr;
			var k = Mathf.Sqrt(syllradius * syllradius - Mathf.Pow(val - distSqr, 2));
			var inclination1 = val / Mathf.Sqrt(val * val + k * k);
			var inclination2 = Vector3.Dot(c / distSqr, (syllable.transform.position - origin).normalized);
			var inclination3 = Vector3.Dot(-c, syllable.transform.position - transform.position);

			return inclination2 < inclination1 || inclination3 > 0;
		}
	}
}
