/*
 * Gives a clickable bat its sounds. Each frame it reads the Animator's base-layer state and plays
 * a voice clip once when the bat enters attack, flying or roll. A click while idle starts a random
 * animation through the "type" and "go" parameters. Start must fill anim before Update runs.
 */
using System;
using UnityEngine;
public class Bat : Experience
{
	private int batIdle = Animator.StringToHash("Base Layer.idle");
	private int batAttack = Animator.StringToHash("Base Layer.attack");
	private int batFlying = Animator.StringToHash("Base Layer.flying");
	private int batRoll = Animator.StringToHash("Base Layer.roll");
	/// <summary>
	/// Each flag is true while that state's sound is armed. Entering a state clears its own flag
	/// and re-arms the other three, so attack plays bat_talk_3 once per entry rather than on every
	/// frame.
	/// </summary>
	private bool batInIdle = true;
	private bool batInAttack = true;
	private bool batInFlying = true;
	private bool batInRoll = true;
	private void Start()
	{
		anim = base.gameObject.GetComponent<Animator>();
		soundsHandler = GetComponent<SoundsHandler>();
		SetAudioSource();
	}
	private void Update()
	{
		stateInfo = anim.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.fullPathHash == batIdle && batInIdle)
		{
			batInIdle = false;
			batInRoll = true;
			batInAttack = true;
			batInFlying = true;
		}
		else if (stateInfo.fullPathHash == batAttack && batInAttack)
		{
			Play("bat_talk_3");
			batInAttack = false;
			batInRoll = true;
			batInFlying = true;
			batInIdle = true;
		}
		else if (stateInfo.fullPathHash == batFlying && batInFlying)
		{
			Play("bat_talk");
			batInFlying = false;
			batInRoll = true;
			batInAttack = true;
			batInIdle = true;
		}
		else if (stateInfo.fullPathHash == batRoll && batInRoll)
		{
			// Random.Range with ints excludes the maximum, so this plays bat_talk_1 or bat_talk_2.
			Play("bat_talk_" + UnityEngine.Random.Range(1, 3));
			batInRoll = false;
			batInAttack = true;
			batInFlying = true;
			batInIdle = true;
		}
	}
	private void OnMouseDown()
	{
		if (stateInfo.fullPathHash == batIdle)
		{
			batInIdle = false;
			anim.SetInteger("type", GetRandomAnimation(3));
			anim.SetTrigger("go");
		}
	}
	private void SetAudioSource()
	{
		AddAudioSources(base.gameObject, 1);
		sounds = base.GetComponents<AudioSource>();
		SetAudioMixers(sounds, "Experience", "Character");
	}
}
