/*
 * Runs the rocket activity. Run plays an opening clip, starts Beto's hello half a second in, then
 * shows the text plane with a follow-up clip and only then allows clicks. Each click plays one of
 * four beto_rocket clips and one of three jetpack animations plus its effect, and each choice
 * avoids repeating its last value.
 */
using System;
using System.Collections;
using UnityEngine;
public class Beto_Rocket : Experience
{
	[HideInInspector]
    public Beto_Hub beto;
	[HideInInspector]
    public Beto_Rocket_Jetpack brj;
	[HideInInspector]
    public GameObject planeText;
	private AudioClip ai;
	private int nr = 0;
	private int lastNS = -1;
	private int lastNA = -1;
	private bool canTouch;

    private void Start()
    {
        soundsHandler = GetComponent<SoundsHandler>();
        SetAudio();
        StartCoroutine(Run());
    }

    private IEnumerator Run()
    {
		canTouch = false;
		yield return new WaitForSeconds(0.5f);
		ai = soundsHandler.GetSound("beto_rocket_0");
        PlayFromClip(ai, 0);
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(beto.ShowHello());
		// This wait begins 0.5 s after the clip started, so the follow-up starts 1.5 s after the
		// opening clip ends.
		yield return new WaitForSeconds(ai.length + 1f);
		ai = soundsHandler.GetSound("beto_rocket_you_know");
		planeText.SetActive(true);
		PlayFromClip(ai, 0);
		yield return new WaitForSeconds(ai.length+0.5f);
		canTouch = true;
    }

    private void OnMouseDown()
    {
		if (canTouch)
		{
			do
			{
				nr = UnityEngine.Random.Range(1, 5);
			}
			while (lastNS == nr);
			PlayFromClip(soundsHandler.GetSound("beto_rocket_" + nr), 0f);
			lastNS = nr;
			do
			{
				nr = UnityEngine.Random.Range(0, 3);
			}
			while (lastNA == nr);
            brj.anim.SetInteger("id", nr);
            brj.anim.SetTrigger("go");
            brj.PlayEffect();
			lastNA = nr;
		}
	}

    private void SetAudio()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
