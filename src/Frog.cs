/*
 * Plays a frog's sounds in step with its Animator and starts a random animation on tap. Start
 * caches the Animator and SoundsHandler, adds one audio source and, only for one tracked marker
 * outside VAL1 mode, spawns a play button that carries a poem clip. Update samples layer 0 every
 * frame. OnMouseDown acts only while the stateInfo cached there is idle, so it depends on Update
 * having run.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.Audio;
using Debug = UnityEngine.Debug;

public class Frog : Experience
{
	private int frogIdle			= Animator.StringToHash ("Frog State.frog_idle");
	private int frogJump			= Animator.StringToHash ("Frog State.frog_jump");
	private int frogEatFly 			= Animator.StringToHash ("Frog State.frog_eat_fly");
	private bool frogInIdle 		= true;
	private bool frogInJump 		= true;
	private bool frogInEat 			= true;

	void Start ()
	{
		anim 			= gameObject.GetComponent<Animator> ();
		soundsHandler 	= gameObject.GetComponent<SoundsHandler> ();
		SetAudioSource ();
		if (PleIQDataTrackable.trackableFound == "marker_cal20_poem_frog" && DataController.cxMode != CXMODE.VAL1)
		{
			GameObject buttonPlay = Instantiate (Resources.Load<GameObject>("Button Experience Play/button_experience_play"));
			SetParent (buttonPlay, transform.parent.gameObject, false);
			SetScale (buttonPlay, 0.3f, 0.3f, 0.3f);
			SetPosition (buttonPlay, 0, 0.175f, -0.340f);
			SetRotation (buttonPlay, -12.3f, 0, 0);
			buttonPlay.GetComponent<ButtonExperiencePlay> ().SetAudio (soundsHandler.GetSound ("frog_cx_cal20_poem"));

		}
	}

	void Update ()
	{
		stateInfo = anim.GetCurrentAnimatorStateInfo(0);

		// Each flag lets its state's sound play once per entry; without it Update would restart
		// the clip every frame. Entering one state re-arms the other two, so idle, then jump, then
		// idle plays both sounds again.
		if (stateInfo.fullPathHash == frogIdle && frogInIdle )
		{
			Play ("frog_idle");
			frogInIdle 	= false;
			frogInJump 	= true;
			frogInEat		= true;

		} else if (stateInfo.fullPathHash == frogJump && frogInJump)
		{
			Play ("frog_jump");
			frogInJump 	= false;
			frogInIdle 	= true;
			frogInEat	 	= true;

		} else if (stateInfo.fullPathHash == frogEatFly && frogInEat) {
			Play ("frog_eat_fly");
			frogInEat 	= false;
			frogInIdle 	= true;
			frogInJump	= true;

		}
	}

	private void OnMouseDown ()
	{
		if (stateInfo.fullPathHash == frogIdle) 
		{
			frogInIdle = false;
			anim.SetInteger ("id", GetRandomAnimation(3));
			anim.SetTrigger ("go");
		}
	}

	private void SetAudioSource()
	{
		AddAudioSources(gameObject, 1);
		sounds = GetComponents<AudioSource>();
		SetAudioMixers(sounds, "Experience", "Character");
	}
	
}
