/*
 * Plays the dragon's idle clip when the animator reaches idle. A click during idle fires the go
 * trigger with a random roar.
 */
using UnityEngine;

public class Dragon : Experience {
	int dragonIdle=Animator.StringToHash("Dragon State.dragon_idle");
	bool dragonInIdle=true;

    // Use this for initialization
    void Start () {		
		anim=transform.GetChild(0).GetComponent<Animator>();
		soundsHandler = GetComponent<SoundsHandler> ();
		SetAudioSource ();

    }
	
	// Update is called once per frame
	void Update () 
	{
		stateInfo = anim.GetCurrentAnimatorStateInfo (0);
		// dragonInIdle is never set back to true, so this branch runs once per component.
		if (stateInfo.fullPathHash == dragonIdle && dragonInIdle) {
			dragonInIdle = false;
			Play ("dragon_idle_1");
		}
	}

	private void OnMouseDown()
	{
		if (stateInfo.fullPathHash == dragonIdle) {
			anim.SetTrigger ("go");
			// The upper bound is exclusive, so this plays roar 1 or 2.
			Play ("dragon_roar_" + Random.Range (1, 3));
		}
	}

	private void SetAudioSource()
	{
		AddAudioSources (gameObject, 1);
		sounds = GetComponents<AudioSource>();
		SetAudioMixers (sounds, "Experience", "Character");
	}
}
