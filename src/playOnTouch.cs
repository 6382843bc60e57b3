/*
 * Plays startClip when the object is clicked, after stopping every AudioSource whose clip differs
 * from bgClip, so only the background keeps sounding. bgClip is taken from the main camera's
 * AudioSource when there is one. After waiting startClip's length, the source's clip becomes
 * endClip if one is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// class to play a clip when an element its pressed
/// </summary>
public class playOnTouch : MonoBehaviour {

	public AudioClip startClip;
	public AudioClip endClip;

	private AudioSource audioSource;

	public AudioClip bgClip;
	private Camera sceneCamera;
	private AudioSource CameraAudiosource;

	AudioSource[] allAudioSources;

	private bool firstTimePlay;

	void Start () {
		audioSource = GetComponent<AudioSource>();
		sceneCamera = Camera.main;
		CameraAudiosource = sceneCamera.GetComponent<AudioSource>();


		if (CameraAudiosource) {
			bgClip = CameraAudiosource.clip;
		}
	}

	private void OnMouseDown()
	{	
		StartCoroutine(playSound());
	}
	private void StopAllAudio(){
		allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		foreach(AudioSource audioS in allAudioSources)
		{	
			if (audioS.clip != bgClip){
				audioS.Stop();
			}
		}
	}
	IEnumerator playSound()
	{
	
		StopAllAudio();
		audioSource.clip = startClip;
		audioSource.PlayOneShot(startClip);
		yield return new WaitForSeconds(audioSource.clip.length);
		if(endClip != null){
			audioSource.clip = endClip;
		}
	}





}
