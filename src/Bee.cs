/*
 * Handles a bee's sounds. A looping idle hum starts in Start on the second audio source, and
 * entering the flying state plays bee_circle_fly once. Any click starts animation 1 or 2 through
 * "id" and "go".
 */
using System;
using UnityEngine;
public class Bee : Experience
{
	private int beeFlying = Animator.StringToHash("Bee State.bee_flying");
	private int beeSting = Animator.StringToHash("Bee State.bee_sting");
	/// <summary>
	/// Entering sting re-arms flying and the reverse, so the circle-fly clip replays only after a
	/// sting has come in between.
	/// </summary>
	private bool beeInFliying = true;
	private bool beeInSting = true;
	private void Start()
	{
		anim = GetComponent<Animator>();
		soundsHandler = GetComponent<SoundsHandler>();
		SetAudioBee();
	}
	private void Update()
	{
		stateInfo = anim.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.fullPathHash == beeFlying && beeInFliying)
		{
			beeInFliying = false;
			beeInSting = true;
			Play("bee_circle_fly");
		}
		else if (stateInfo.fullPathHash == beeSting && beeInSting)
		{
			beeInSting = false;
			beeInFliying = true;
		}
	}
	private void OnMouseDown()
	{
		anim.SetInteger("id", UnityEngine.Random.Range(1, 3));
		anim.SetTrigger("go");
	}
	private void SetAudioBee()
	{
		AddAudioSources(base.gameObject, 2);
		sounds = base.GetComponents<AudioSource>();
		SetAudioMixers(sounds, "Experience", "Character");
		UnityEngine.Debug.Log(stateInfo.fullPathHash + "  -  " + beeFlying);
		sounds[1].clip = soundsHandler.GetSound("bee_idle_fly");
		sounds[1].loop = true;
		sounds[1].Play();
	}
}
