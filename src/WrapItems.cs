/*
 * Each frame sets this RectTransform's height to bases times the number of go's children active in
 * the hierarchy, keeping its width. For example, 3 active children with bases 40 give 120.
 */
using UnityEngine;

public class WrapItems : MonoBehaviour {
	public GameObject go;
	RectTransform rt;
	public float bases;

	// Use this for initialization
	void Start() {
		rt = GetComponent<RectTransform>();
	}

	// Update is called once per frame
	void Update() {
		float h = 0;
		int cc = 0;
		for ( int _ = 0; _ < go.transform.childCount; _++ ) {
			RectTransform rt = go.transform.GetChild( _ ).GetComponent<RectTransform>();
			if ( rt.gameObject.activeInHierarchy ) {
				h += rt.rect.height;
				cc++;
			}
		}
		rt.sizeDelta = new Vector2( rt.sizeDelta.x, cc * bases );
	}
}
