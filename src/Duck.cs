/*
 * Gives a duck a camera-facing look in the Main scene and a click reaction. Update tracks which
 * animator state the duck has entered. A click during idle alternates between animation ids 0 and
 * 1 while playing one of five random effect clips.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Duck : Experience {
	CharacterLook look;

    private int nr;

    int duckIdle = Animator.StringToHash("Duck State.duck_idle");
    int duckRotate = Animator.StringToHash("Duck State.duck_rotate");
    int duckDownWater = Animator.StringToHash("Duck State.duck_down_water");

    bool duckInIdle=true;
    bool duckInRotate=true;
    bool duckInDownWater = true;

	int lastN=-1;

    void Start () {
		anim=transform.GetChild(0).GetComponent<Animator>();
		soundsHandler = GetComponent<SoundsHandler> ();
		AddLook ();
		AddAudioSource ();
    }
	
	void Update () {
		if (anim != null) {
			stateInfo = anim.GetCurrentAnimatorStateInfo (0);
			if (stateInfo.fullPathHash == duckDownWater && duckInDownWater) {
				duckInRotate = true;
				duckInDownWater = false;
				duckInIdle = true;
			} else if (stateInfo.fullPathHash == duckRotate && duckInRotate) {
				duckInRotate = false;
				duckInDownWater = true;
				duckInIdle = true;
			}
			else if (stateInfo.fullPathHash == duckIdle && duckInIdle) {
				duckInRotate = true;
				duckInDownWater = true;
				duckInIdle = false;
			}
		}
	}

	public void AddLook()
	{
		// The look-at behaviour is added only in the scene named Main, aiming at the object named
		// ARCamera with a random delay and speed between 0.4 and 0.6.
		if (SceneManager.GetActiveScene ().name == "Main") {
			look = gameObject.AddComponent<CharacterLook> ();
			look.target = GameObject.Find ("ARCamera");
			look.delay = Random.Range(0.4f, 0.6f);
			look.velocity =  Random.Range(0.4f, 0.6f);
		}
	}

	private void OnMouseDown()
	{
		if (stateInfo.fullPathHash == duckIdle) {
			duckInIdle = false;
			// Range(0, 2) gives only 0 or 1, and lastN starts at -1, so the first pick is free and
			// each later pick takes the other id, for example 0, 1, 0, 1.
			do{
				nr = Random.Range (0, 2);
			}while(lastN == nr);
			anim.SetInteger ("id", nr);
			anim.SetTrigger ("go");
			lastN = nr;

			PlayFromClip (soundsHandler.GetSound("effect_duck_" + Random.Range (1, 6).ToString()), 0f);
		}
	}

	private void AddAudioSource()
	{
		AddAudioSources (gameObject, 1);
		sounds=GetComponents<AudioSource>();
		SetAudioMixer (sounds [0], "Experience", "Character");
	}
}
