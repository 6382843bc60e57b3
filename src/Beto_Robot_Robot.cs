/*
 * On a click, plays a random robot voice clip (1 to 3) on its own audio source, using the linked
 * Beto_Robot's sound bank, which that board's Start must already have set.
 */
using System;
public class Beto_Robot_Robot : Experience
{
	[UnityEngine.HideInInspector]
	public Beto_Robot betoRobot;
	private void Start()
	{
		SetAudio();
	}
	public void OnMouseDown()
	{
		sounds[0].clip = betoRobot.soundsHandler.GetSound("robot_voice_beto_" + UnityEngine.Random.Range(1, 4));
		sounds[0].Play();
	}
	private void SetAudio()
	{
		AddAudioSources(base.gameObject, 1);
		sounds = base.GetComponents<UnityEngine.AudioSource>();
		SetAudioMixers(sounds, "Experience", "Character");
	}
}
