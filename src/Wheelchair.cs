/*
 * Each frame, measures how far the object moved along its own forward axis, turns the wheels by
 * that amount and sets the animator's moving and worried flags.
 */
using UnityEngine;

public class Wheelchair : MonoBehaviour
{
	[System.Serializable]
	public class Wheel {
		public GameObject o;
		public Vector3 axis = new Vector3(1, 0, 0);
		public float rad;
	}

	public Wheel[] wheels;
    Animator a;

	public bool move;
	public float mov;
	Vector3 last_p;
	public float mov_vel = 1;
	
    void Start() {
		a = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
	{
		if (move) {
			transform.position += transform.forward * mov_vel;
		}
		var p = transform.position;
		var forward = transform.forward;
		// Signed travel since last frame, counting external moves as well as the move flag.
		mov = Vector3.Dot(p - last_p, forward);

		for( int i = 0; i < wheels.Length; i ++ ) {
			var wheel = wheels[i];
			// Angle grows with travel over radius; 0.1 travel on radius 0.5 gives 36 degrees.
			wheel.o.transform.Rotate(wheel.axis, mov * 180 / wheel.rad);
		}
		last_p = p;
		if (mov == 0) {
			a.SetBool("moving", false);
			a.SetBool("worried", false);
		}
		else if (mov > 0) {
			a.SetBool("moving", true);
			a.SetBool("worried", false);
		} else {
			// Moving backward sets worried but leaves moving unchanged.
			a.SetBool("worried", true);
		}

    }
}
