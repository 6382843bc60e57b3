/*
 * Grows a ball from zero to a uniform scale of 2.3 over the parent Balls' ani_time, then hands it
 * to physics with gravity on and a random spin scaled by initial_rot. SetParent must run before
 * the first Update, because Update reads parent.
 */
using UnityEngine;

public class Ball_Fenix : MonoBehaviour {
    float scale = 2.3f;
    
    Balls parent;
    float atime, lifetime;

    Rigidbody rb;
    Renderer ren;
    Vector3 lp;
    bool invoked;

	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody>();
	
	}
	
	// Update is called once per frame
	void Update () {

        if (atime<parent.ani_time)
        {
            atime += Time.deltaTime;
            if (atime >= parent.ani_time)
            {
                atime = parent.ani_time;
                rb.useGravity = true;
                rb.angularVelocity = UnityEngine.Random.rotation.eulerAngles * parent.initial_rot;
            }
            // With ani_time 0.5 and atime 0.25, each axis is 2.3 × 0.25 / 0.5 = 1.15.
            transform.localScale = new Vector3(scale, scale, scale) * atime / parent.ani_time;
        }
        
	}

    public void SetParent (Balls bb) {
        parent = bb;
        lifetime = bb.lifetime;
        transform.parent = bb.gameObject.transform;
    }
}
