/*
 * Plays a random gramophone tune on tap and drives the Animator again once the tune ends. A tap in
 * idle sets id 1 and fires go. WaitSound then plays one of three clips (Random.Range 1 to 4 gives
 * 1, 2 or 3), waits for the length of the clip held by sounds[0], and sets id 2 to fire go again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Gramophone : Experience
{

	private int gramoIdle 		= Animator.StringToHash ("Gramophone State.gramophone_idle");
	private int gramoMove 		= Animator.StringToHash ("Gramophone.gramophone_sound");
	private bool gramoInIdle 	= true;
	private bool gramoInMove 	= true;

	void Start ()
	{
		anim 			= transform.GetChild(0).GetComponent<Animator>();
		soundsHandler 	= gameObject.GetComponent<SoundsHandler> ();
		SetAudioSource ();
	}

	void Update ()
	{
		stateInfo 	= anim.GetCurrentAnimatorStateInfo(0);

		if (stateInfo.fullPathHash == gramoMove && gramoInMove)
		{
			gramoInIdle = false;
		}
	}

	private void OnMouseDown ()
	{
		if (stateInfo.fullPathHash == gramoIdle) 
		{
			gramoInIdle = false;
			anim.SetInteger ("id", 1);
			anim.SetTrigger ("go");

			StartCoroutine (WaitSound());
		}
	}

	public IEnumerator WaitSound ()
	{
		Play ("gramophone_sound_" + Random.Range (1, 4));
		yield return new WaitForSeconds (sounds[0].clip.length);
		anim.SetInteger ("id", 2);
		anim.SetTrigger ("go");
	}

	private void SetAudioSource()
	{
		AddAudioSources(gameObject, 1);
		sounds = GetComponents<AudioSource>();
		SetAudioMixers(sounds, "Experience", "Character");
		// Music notes are attached with the audio sources and two offsets, so sounds must be
		// filled before this call.
		MusicNotes.addMusicNotes (gameObject, sounds, new Vector3 (0, 3.4f, 5), new Vector3(0, 0, 0));
	}
}
