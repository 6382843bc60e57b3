/*
 * Ice cream character that starts a random animation on every tap, with no idle check, and plays a
 * touch sound from its Animator state. Start takes the Animator from child 0 and adds two audio
 * sources, and sounds[1] loops the ambient clip at 0.4 volume. Update samples layer 0 each frame
 * and uses four one-shot flags.
 */
using UnityEngine;

public class Ice_Cream : Experience
{
	private int iceTouch1 		= Animator.StringToHash ("Ice Cream State.ice_cream_touch_1");
	private int iceTouch2 		= Animator.StringToHash ("Ice Cream State.ice_cream_touch_2");
	private int iceShow 		= Animator.StringToHash ("Ice Cream State.ice_cream_show");
	private int iceRotate 		= Animator.StringToHash ("Ice Cream State.ice_cream_rotate");
	private bool iceInTouch1 	= true;
	private bool iceInTouch2 	= true;
	private bool iceInShow 		= true;
	private bool iceInRotate 	= true;

	void Start ()
	{
		anim 			= transform.GetChild (0).gameObject.GetComponent<Animator> ();
		soundsHandler = gameObject.GetComponent<SoundsHandler> ();
		SetAudioSource ();
	}

	void Update ()
	{
		stateInfo 	= anim.GetCurrentAnimatorStateInfo(0);

		// Both touch states play ice_cream_touch once per entry. Show and rotate play nothing and
		// only re-arm the others, so touch 1 sounds again only after another state has come
		// between.
		if (stateInfo.fullPathHash == iceTouch1 && iceInTouch1)
		{
			iceInTouch1 		= false;
			iceInTouch2 		= true;
			iceInRotate 		= true;
			iceInShow 			= true;

			Play ("ice_cream_touch");

		} else if (stateInfo.fullPathHash == iceTouch2 && iceInTouch2) {
			iceInTouch2 		= false;
			iceInTouch1 		= true;
			iceInRotate 		= true;
			iceInShow 			= true;

			Play ("ice_cream_touch");

		} else if (stateInfo.fullPathHash == iceShow && iceInShow) {
			iceInShow 			= false;
			iceInTouch2 		= true;
			iceInTouch1 		= true;
			iceInRotate 		= true;

		} else if (stateInfo.fullPathHash == iceRotate && iceInRotate) {
			iceInRotate 		= false;
			iceInTouch2 		= true;
			iceInTouch1 		= true;
			iceInShow 			= true;
		}
	}

	private void OnMouseDown ()
	{
		anim.SetInteger ("id", GetRandomAnimation(4));
		anim.SetTrigger ("go");
	}

	private void SetAudioSource()
	{
		AddAudioSources(gameObject, 2);
		sounds = GetComponents<AudioSource>();
		SetAudioMixers(sounds, "Experience", "Character");
		sounds[1].clip 		= soundsHandler.GetSound ("ice_cream_environment");
		sounds[1].loop 		= true;
		sounds[1].volume 	= 0.4f;
		sounds[1].Play ();
	}
}
