/*
 * A click toggles a looping solar sound and particle set 1 on this object. RunSolar starts both
 * and marks the object active. The next click stops them through StopSolar and clears the flag.
 */
using UnityEngine;

public class Power_Solar : Experience {
	[HideInInspector]
	public bool fromAR;

	[HideInInspector]
	public Energy_Sources_Experience mainScript;

	private bool actived;

	private void Start() {
		soundsHandler = GetComponent<SoundsHandler>();
		particlesHandler = GetComponent<ParticlesHandler>();

		SetAudio();
	}

	/// <summary>
	/// RunSolar is public, so outside code can start the effect and arm the next click to stop it.
	/// </summary>
	public void RunSolar() {
		ActivedParticles ();
		actived = true;
	}

	public void StopSolar () {
		sounds [0].Stop ();

		StopParticles();
	}

	public void ActivedParticles() {
		sounds[0].clip = soundsHandler.GetSound("power_solar_effect_1");
		sounds[0].Play ();
		particlesHandler.Play (1);
	}

	public void StopParticles() {
		particlesHandler.Stop ();
	}

	private void OnMouseDown() {
		if (actived)
		{
			StopSolar();
			actived = false;
			return;
		}

		RunSolar ();
	}

	public void SetAudio() {

		AddAudioSources (this.gameObject, 1);
		sounds = GetComponents<AudioSource> ();
		sounds [0].loop = true;

		SetAudioMixers(sounds, "Experience", "Character");

	}

}
