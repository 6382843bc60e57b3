/*
 * Handles clicks on the robot Beto board. Each click plays one of three beto_robot clips and
 * triggers one of three Beto animations.
 */
using System;
using UnityEngine;
public class Beto_Robot : Letter
{
	[HideInInspector]
    public Beto_Hub beto;
	private int nr;
	private int lastNS = -1;
	private int lastNA = -1;
	private void Start()
	{
		soundsHandler = GetComponent<SoundsHandler>();
		SetAudio();
	}
	public void OnMouseDown()
	{
		// The sound (1 to 3) and the animation id (0 to 2) are redrawn separately, and each avoids
		// its own previous value.
		do
		{
			nr = UnityEngine.Random.Range(1, 4);
		}
		while (lastNS == nr);
		PlayFromClip(soundsHandler.GetSound("beto_robot_" + nr), 0f);
		lastNS = nr;
		do
		{
			nr = UnityEngine.Random.Range(0, 3);
		}
		while (lastNA == nr);
        beto.anim.SetInteger("id", nr);
        beto.anim.SetTrigger("go");
		lastNA = nr;
	}
	private void SetAudio()
	{
		AddAudioSources(base.gameObject, 1);
		sounds = base.GetComponents<AudioSource>();
		SetAudioMixers(sounds, "Experience", "Character");
	}
}
