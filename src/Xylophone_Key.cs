using UnityEngine;

public class Xylophone_Key : Experience
{
	// spring stiffness
	public float Ks = .4f;
	// spring damping
	public float Kd = .1f;
	// key stiffness when pressed
	public float KsP = 1f;
	// key height when pressed
	private float key_h = .02f;
	
	// velocity and position in vertical direction
	private float v, P;
	private bool pressed;
	// starting position
	private Vector3 sp;

    void Start()
    {
        sounds = GetComponents<AudioSource>();
        // Rest position; pressing lowers it by key_h, and x and z are held fixed.
        sp = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
    }

	void OnTriggerEnter(Collider other)
	{
		if(other.GetComponent<Xylophone_Wand>() != null)
		{
			OnMouseDown();
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.GetComponent<Xylophone_Wand>() != null)
		{
			OnMouseUp();
		}
	}

	void FixedUpdate ()
	{
		// damping
		v *= 1 - Kd;
		
		// change in position by euler integration
		P = transform.localPosition.y + v * Time.fixedDeltaTime;
		
		// acceleration
		if(pressed)
			{ P += ((sp.y - key_h) - P) * KsP; }
		else
			{ P += (sp.y - P) * Ks; }
		
		// velocity by finite differences
		v = (P - transform.localPosition.y) / Time.fixedDeltaTime;
		
		transform.localPosition = new Vector3(sp.x, P, sp.z);
	}
	
	void OnMouseDown()
	{
		// move key down
		pressed = true;
		// play note sound
		sounds[0].Play();
	}
	
	void OnMouseUp()
	{
		// move key back up
		pressed = false;
	}
}
