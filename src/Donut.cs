/*
 * Drives the donut's sounds from its animator. Update polls the base layer each frame and plays a
 * clip once on entering the popup state or either vertical-rotation state. A click while idle
 * picks a random animation id and fires the go trigger.
 */
using UnityEngine;

public class Donut : Experience {
    int donIdle = Animator.StringToHash ("Donut State.donut_idle");
    int donPopup = Animator.StringToHash ("Donut State.donut_popup");
    int donRotVertical = Animator.StringToHash ("Donut State.donut_rotate_vertical");
    int donRotVertical2 = Animator.StringToHash ("Donut State.donut_rotate_vertical_2");

    bool donInIdle=true;
    bool donInPopup=true;
    bool donInRotVertical=true;
    bool donInRotVertical2=true;


    // Use this for initialization
    void Start () {		
		anim=transform.GetChild(0).transform.GetComponent<Animator>();
		soundsHandler = GetComponent<SoundsHandler> ();
		SetAudioSource ();

    }
	
	// Update is called once per frame
	void Update () 
	{
		stateInfo = anim.GetCurrentAnimatorStateInfo (0);
		// Each flag arms its state: entering a state clears its own flag and re-arms the others,
		// so the sound fires once per entry rather than on every frame the state lasts.
		if (stateInfo.fullPathHash == donIdle && donInIdle) {
			donInIdle = false;
			donInPopup = true;
			donInRotVertical = true;
			donInRotVertical2 = true;
		} else if (stateInfo.fullPathHash == donPopup && donInPopup) {
			donInPopup = false;
			donInIdle = true;
			donInRotVertical = true;
			donInRotVertical2 = true;
			// Random.Range with int bounds excludes the top, so this plays donut_effect_1 or
			// donut_effect_2.
			Play ("donut_effect_" + (Random.Range (1, 3)));
		} else if (stateInfo.fullPathHash == donRotVertical && donInRotVertical) {
			donInRotVertical = false;
			donInPopup = true;
			donInIdle = true;
			donInRotVertical2 = true;
			Play ("donut_turn");
		} else if(stateInfo.fullPathHash == donRotVertical2 && donInRotVertical2){
			donInRotVertical2 = false;
			donInPopup = true;
			donInIdle = true;
			donInRotVertical = true;
			Play ("donut_turn");
		}
	}

    private void OnMouseDown()
    {
		if (stateInfo.fullPathHash == donIdle) {
			anim.SetInteger ("id", GetRandomAnimation(3));
			anim.SetTrigger ("go");
		}
    }

    private void SetAudioSource()
    {
        AddAudioSources (gameObject, 1);
		sounds = GetComponents<AudioSource>();
		SetAudioMixers (sounds, "Experience", "Character");
    }
}
