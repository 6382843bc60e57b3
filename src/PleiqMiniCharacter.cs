/*
 * Drives a character's Animator parameters and eye target, and runs its own vertical jump. Jump
 * only queues a request; FixedUpdate starts the jump, records the starting height, and applies
 * gravity G each step until the character is back at that height.
 */
using UnityEngine;

public class PleiqMiniCharacter : OWS {
	private Animator anim;
	public EyeLook mini_eye;
	private bool jumping;
	private float spos;
	private float svel;
	public float G = -20;
	public float jumpf = 10;
	public bool to_jump;
	
	void Start() {
		this.anim = this.GetComponent<Animator>();
	}
	public void GoSad() {
		this.anim.SetBool("sad", true);
	}

	public void GoHappy() {
		this.anim.SetBool("sad", false);
	}

	public void Congratulations() {
		this.anim.SetTrigger("celebrating");
	}

	public void LookTo(GameObject ob) {
		this.mini_eye.target = ob;
	}

	public void Jump() {
		this.to_jump = true;
	}

	public void Reach() {
		if (this.anim != null) {
			this.anim.SetTrigger("reach");
		}
	}

	void FixedUpdate() {
		// A request made mid-air stays set and starts a new jump once the character lands.
		if (!this.jumping && this.to_jump) {
			this.jumping = true;
			this.spos = this.transform.position.y;
			this.svel = this.jumpf;
			this.to_jump = false;
		}

		if (this.jumping) {
			this.svel += this.G * Time.deltaTime;
			float fp = this.transform.position.y + this.svel * Time.fixedDeltaTime;
			// Clamping to the recorded start height ends the jump exactly where it began.
			if (fp <= this.spos) {
				fp = this.spos;
				this.jumping = false;
				this.svel = 0;
			}
			this.transform.position = new Vector3(this.transform.position.x, fp, this.transform.position.z);
		}
	}
}
