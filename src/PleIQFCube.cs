/*
 * Makes a cube clickable in a letter-picking level: a click starts a short bounce and checks
 * whether any face now turned toward the camera carries the level's correct letter.
 * computeVisiblity must run before clicks so each face's visible flag matches the current view.
 * Faces are indexed in the same order as face_normals, and Update plays the bounce from the jump
 * value.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PleIQFCube : MonoBehaviour
{
	/// <summary>
	/// Local normals in the order -X, +X, -Y, +Y, -Z, +Z; faces[i] describes the side along
	/// face_normals[i], so faces needs at least six entries.
	/// </summary>
	public static Vector3[] face_normals = new Vector3[] { new Vector3(-1, 0, 0), new Vector3(1, 0, 0), new Vector3(0, -1, 0), new Vector3(0, 1, 0), new Vector3(0, 0, -1), new Vector3(0, 0, 1) };
	public int exclusion;
	public PleIQFCube.Face[] faces;
	BoxCollider collider;
	public Level2a lev;
	float jump;
	Vector3 spos;

	[Serializable]
	public class Face
	{
		public string word;
		public string audio;
		public bool visible;

		public Face()
		{
		}
	}

    void Start()
	{
		this.collider = base.GetComponent<BoxCollider>();
		// Bounce heights are offsets from this start position, so the cube snaps back to it during
		// each bounce.
		spos = transform.position;
	}

	public void computeVisiblity()
	{
        Vector3 forward = UnityEngine.Camera.main.transform.forward;
		for (int i = 0; i < face_normals.Length; i++)
		{
			var normal = transform.localToWorldMatrix.MultiplyVector(face_normals[i]);
			float angle = Vector3.Dot(forward, normal);
			// A face counts as visible when its world normal points against the camera's forward
			// direction; edge-on faces (dot of 0) count as hidden.
			faces[i].visible = angle < 0;
		}
	}

    void OnMouseDown()
	{
		// Clicks are ignored while the level is not playing; with no level set, the cube only
		// bounces.
		if (lev != null && !lev.playing) return;
		jump = 1;
		if (lev != null) {
			for (int i = 0; i < face_normals.Length; i++)
			{
				// The first visible face holding the correct letter wins; if no face matches, the
				// click is reported as incorrect.
				if (faces[i].visible && faces[i].word == lev.correctLetter) {
					lev.CorrectSelected(this.gameObject);
					GameObject.Find("Main Camera").GetComponent<Level2a>().CallSetOption();
					return;
				}
			}
			lev.IncorrectSelected();
		}
    }

	void Update()
	{
		if( UnityEngine.Input.GetMouseButtonDown(0) ) {
			Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
			RaycastHit hit;
			if( this.collider.Raycast(ray, out hit, 100) ) {
				float sel = -1000;
				Vector3 d = hit.point - transform.position;
				for( int i = 0; i < face_normals.Length; i ++ ) {
					var normal = transform.localToWorldMatrix.MultiplyVector(face_normals[i]);
					float angle = Vector3.Dot(d, normal);
					if( angle > sel )
						sel = angle;
				}
			}
		}
		if( jump > 0 ) {
			// jump falls from 1 to 0 at 4 per second, so a bounce lasts a quarter second.
			jump = Mathf.Max(0, jump - UnityEngine.Time.deltaTime * 4);
			// The first half rises and the second half falls, peaking at js when jump is 0.5; jump
			// 0.75 gives (1-0.5)*0.4 = 0.2 units, and so does jump 0.25.
			if (jump > 0.5f) {
				transform.position = spos + new Vector3(0, 1-(jump - 0.5f) * 2, 0) * js; 
			} else {
				transform.position = spos + new Vector3(0, jump*2, 0) * js;
			}
		}
	}

	float js = 0.4f;
}
