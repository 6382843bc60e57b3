/*
 * Grows a wave from zero scale at svel per second while its alpha fades from 1 to 0, then destroys
 * it.
 */
using UnityEngine;

public class TouchWave : MonoBehaviour {

	public float svel = 1f;
	public float life_time = 3f;
	public Color color = Color.white;
	private float slit;
	private Renderer ren;

	// Use this for initialization
	void Start () {
		ren = GetComponent<Renderer> ();
		transform.localScale = Vector3.zero;
		// slit keeps the starting life, so life 3 with 1.5 left gives alpha 0.5.
		slit = life_time;
	}
	
	// Update is called once per frame
	void Update () {
		transform.localScale += Vector3.one * (svel * Time.deltaTime);
		life_time -= Time.deltaTime;
		color.a =  life_time / slit;
		ren.material.SetColor ("_Color", color);
		if (life_time <= 0) {
			Destroy (gameObject);
		}
	}
}
