/*
 * Fades an object out over a time given to Kill, then destroys it. Nothing happens until Kill is
 * called with a positive time.
 */
using UnityEngine;

public class Fadstroy : MonoBehaviour {

    private Renderer ren;
    private Color c;
    private float atime;
    private float ttime;

	// Use this for initialization
	void Start () {
        ren = GetComponent<Renderer>();
        if (!ren)
        {
            ren = GetComponentInChildren<Renderer>();
        }
        // The base color is captured once, and its RGB values are reused every frame so that only
        // alpha changes.
        c = ren.material.color;
	}


    public void Kill(float t) 
    {
        atime = ttime = t;
    }
	// Update is called once per frame
	void Update () {
        if (atime > 0)
        {
            atime -= Time.deltaTime;
            // Alpha is the remaining share of the fade time, so Kill(2) gives alpha 0.75 after 0.5
            // seconds.
            ren.material.color = new Color(c.r, c.g, c.b, atime / ttime);
            if (atime <= 0)
            {
                Destroy(gameObject);
            }
        }
	}
}
