/*
 * Builds a word from per-letter prefabs loaded from Resources, laying them along negative local x,
 * then centres them and scales the whole so the word's width equals size. Update turns it to face
 * cam every frame, so cam must be set before the first Update.
 */
using UnityEngine;

namespace LIN_VIS_Integration_Syllables_Space_1 {
	public class Syllable3D : MonoBehaviour {
		
		public Transform cam;

		[HideInInspector]
		public bool visibl;

		public float size = 1;
		GameObject[] letters;
		float letterSep = 0.02f;

		void OnDrawGizmosSelected() {
			Gizmos.color = Color.yellow;
			var planet = GetComponentInParent<Planet>();
			if (planet != null && cam) {
				if (planet.SyllableInView(cam.position)) {
					Gizmos.color = Color.green;
				}
			}
			Gizmos.DrawWireSphere(transform.position, size/2);
		}

		public void BuildSyllable(string syllable) {
			if(letters != null) {
				foreach (var go in letters) {
					Destroy(go);
				}
			}
			letters = new GameObject[syllable.Length];

			float space = 0;
			for (int j = 0; j < syllable.Length; j++) {
				char s = syllable[j];
				string lc = s+"";

				// Accented capitals map to doubled-letter prefab names, so 'Ú' loads letter_UU.
				if(s == 'Á') {
					lc = "AA";
				}
				else if (s == 'É') {
					lc = "EE";
				}
				else if (s == 'Í') {
					lc = "II";
				}
				else if (s == 'Ú') {
					lc = "UU";
				}
				
				var letter = Instantiate(Resources.Load<GameObject>("Prefabs/Letters Numbers/letter_" + lc));
				letter.transform.localRotation = Quaternion.identity;
				letter.transform.localScale = Vector3.one;
				letter.transform.localPosition = Vector3.zero;

				// Compute the size
				var bounds = MathUtils.ComputeBounds(letter);

				letter.transform.SetParent(transform, false);

				letters[j] = letter;

				// Each letter advances space by half its width before and after it is placed.
				// Widths 0.4 and 0.6 put centres at -0.2 and -0.7 with space ending at 1.0; the
				// centring shift then moves them to 0.3 and -0.2.
				space += bounds.extents.x;
				letter.transform.localPosition = new Vector3(-space, 0, 0);

				space += bounds.extents.x;
			}

			// Center all of the letters
			foreach(var l in letters) {
				l.transform.localPosition += new Vector3(space * 0.5f, 0, 0);
			}

			// Fit out the letter within the bubble
			transform.localScale = Vector3.one * (size / space);
		}

		private void Update() {
			transform.rotation = cam.rotation * Quaternion.AngleAxis(180, Vector3.up);
		}
	}
}
