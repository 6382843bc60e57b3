/*
 * Plays Sytaro's painting voice lines and animations. Two seconds after Start it plays the first
 * clip and shows the hello animation. Each click plays one of clips 2–5, never the same one twice
 * in a row, and shows hello or help-up with even odds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sytaro_Paint : Experience
{
	/// <summary>
	/// Used by both Play and OnMouseDown, so it must be assigned before the two-second delay ends.
	/// </summary>
	[HideInInspector]
	public Sytaro_Hub sytaro;
	
	int nr;
	int lastNS = -1;

	private void Start()
	{
		soundsHandler = GetComponent<SoundsHandler>();
		SetAudio();
		StartCoroutine(Play());
	}
	
	private IEnumerator Play()
	{
		yield return new WaitForSeconds(2);
		AudioClip c = soundsHandler.GetSound("sytaro_paint_1");
		PlayFromClip(c,0);
		StartCoroutine(sytaro.ShowHello());
	}

	public void OnMouseDown()
	{
		// Random.Range(2,6) gives 2 to 5. The loop redraws until the result differs from the last
		// clip, and lastNS starts at -1 so the first click accepts any value.
		do
		{
			nr = Random.Range(2,6);
		}
		while(lastNS == nr);
		PlayFromClip(soundsHandler.GetSound("sytaro_paint_"+nr),0);
		if(Random.Range(0,2)==0)
		{
			StartCoroutine(sytaro.ShowHello());
		}
		else
		{
			StartCoroutine(sytaro.ShowHelpUp());
		}
		lastNS = nr;
	}
	
	private void SetAudio()
	{
		AddAudioSources(gameObject,1);
		sounds = GetComponents<AudioSource>();
		SetAudioMixers(sounds,"Experience","Character");
	}
}
