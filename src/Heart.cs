/*
 * Heart character that plays an ECG clip on tap over a heartbeat loop on a second source, and
 * starts animation id 2 at once in VAL1 mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Heart : Experience
{
	void Start ()
	{
		anim 			= gameObject.GetComponent<Animator> ();
		soundsHandler 	= gameObject.GetComponent<SoundsHandler> ();
		// soundsHandler must be set before SetAudio, which reads the heartbeat clip from it.
		SetAudio ();

		if (PleIQDataTrackable.IsVAL1()) {
			anim.SetInteger ("id", 2);
			anim.SetTrigger ("go");
		}
	}

	private void OnMouseDown ()
	{
		sounds[0].clip = soundsHandler.GetSound ("sound_heart_ecg");
		sounds[0].Play ();
	}

	private void SetAudio()
	{
		AddAudioSources (gameObject, 2);
		sounds = GetComponents<AudioSource>();
		SetAudioMixers(sounds, "Experience", "Character");
		SetAudioEnvironmenByClip(sounds[1], soundsHandler.GetSound("heartbeat"));

	}
}
