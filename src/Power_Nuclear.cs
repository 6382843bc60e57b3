/*
 * A click toggles a looping nuclear sound and particle set 1 on this object: one click starts
 * both, and the next stops them through StopNuclear. When fromAR is set and mainScript is present,
 * a starting click first calls StopAllPlants and RefreshWord3D for nuclear on it.
 */
using UnityEngine;

public class Power_Nuclear : Experience {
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

	public void StopNuclear () {
		StopParticles();
		actived = false;

		sounds [0].Stop ();
	}

	public void ActivedParticles() {
		sounds[0].clip = soundsHandler.GetSound("power_nuclear_working_1");
		sounds[0].Play ();
		particlesHandler.Play (1);
	}

	public void StopParticles() {
		particlesHandler.Stop ();
	}

	private void OnMouseDown() {
		if (actived)
		{
			StopNuclear();
			actived = false;
			return;
		}

		// Only a starting click reaches mainScript; a stopping click has already returned.
		if (fromAR && mainScript != null)
		{
			mainScript.StopAllPlants();
			mainScript.RefreshWord3D(Energy_Sources_Experience.TYPE_ENERGY.NUCLEAR);
		}

		ActivedParticles();

		actived = true;
	}

	public void SetAudio() {

		AddAudioSources (this.gameObject, 1);
		sounds = GetComponents<AudioSource> ();
		sounds [0].loop = true;

		SetAudioMixers(sounds, "Experience", "Character");

	}

}
