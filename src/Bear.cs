/*
 * Gives a clickable bear its sounds. Every frame it checks the Animator's current state on layer
 * 0, and on entering look-around, stand-and-look, run or walk it plays that state's clip once. A
 * click while the bear is looking around starts a random animation through the "id" and "go"
 * parameters.
 */
using System;
using UnityEngine;
public class Bear : Experience
{
	private int bearLookAround = Animator.StringToHash("Bear State.bear_look_around");
	private int bearStandLook = Animator.StringToHash("Bear State.bear_stand_and_look");
	private int bearRun = Animator.StringToHash("Bear State.bear_run");
	private int bearWalk = Animator.StringToHash("Bear State.bear_walk");
	/// <summary>
	/// Entering a state clears its own flag and re-arms the other three. So "bear" plays again only
	/// after the bear has passed through another tracked state.
	/// </summary>
	private bool bearInLookAround = true;
	private bool bearInStandLook = true;
	private bool bearInRun = true;
	private bool bearInWalk = true;
	private void Start()
	{
		anim = GetComponent<Animator>();
		soundsHandler = GetComponent<SoundsHandler>();
		SetAudioSource();
	}
	private void Update()
	{
		stateInfo = anim.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.fullPathHash == bearLookAround && bearInLookAround)
		{
			bearInLookAround = false;
			bearInStandLook = true;
			bearInRun = true;
			bearInWalk = true;
			Play("bear");
		}
		else if (stateInfo.fullPathHash == bearStandLook && bearInStandLook)
		{
			bearInStandLook = false;
			bearInLookAround = true;
			bearInRun = true;
			bearInWalk = true;
			// Picks bear_effect_1 or bear_effect_2, because the integer maximum is exclusive.
			Play("bear_effect_" + UnityEngine.Random.Range(1, 3));
		}
		else if (stateInfo.fullPathHash == bearRun && bearInRun)
		{
			bearInLookAround = true;
			bearInStandLook = true;
			bearInRun = false;
			bearInWalk = true;
			Play("bear_effect_3");
		}
		else if (stateInfo.fullPathHash == bearWalk && bearInWalk)
		{
			bearInWalk = false;
			bearInLookAround = true;
			bearInStandLook = true;
			bearInRun = true;
			Play("bear_effect_4");
		}
	}
	private void OnMouseDown()
	{
		if (stateInfo.fullPathHash == bearLookAround)
		{
			bearInLookAround = false;
			anim.SetInteger("id", GetRandomAnimation(3));
			anim.SetTrigger("go");
		}
	}
	private void SetAudioSource()
	{
		AddAudioSources(base.gameObject, 2);
		sounds = base.GetComponents<AudioSource>();
		SetAudioMixers(sounds, "Experience", "Character");
	}
}
