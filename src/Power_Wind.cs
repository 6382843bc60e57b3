using UnityEngine;

/// <summary>
/// A windmill of the energy scene: its blades turn (the animator's speed) with a wind sound.
/// StopWind halts it and SetMediumVelocity starts it again.
/// </summary>
public class Power_Wind : Experience {
	public float mediumVelocity = 1f;

	private void Start() {
		anim = GetComponentInChildren<Animator>();
		soundsHandler = GetComponent<SoundsHandler>();

		SetAudio();
		StopWind();
	}

	public void StopWind() {
		if (anim != null)
			anim.speed = 0f;
		if (sounds != null)
			sounds[0].Stop();
	}

	public void SetMediumVelocity() {
		if (anim != null)
			anim.speed = mediumVelocity;
		if (sounds != null) {
			sounds[0].clip = soundsHandler.GetSound("power_wind_effect_1");
			sounds[0].Play();
		}
	}

	public void SetAudio() {

		// One looping AudioSource, like the other plants.
		AddAudioSources (this.gameObject, 1);
		sounds = GetComponents<AudioSource> ();
		sounds [0].loop = true;

		SetAudioMixers(sounds, "Experience", "Character");

	}

}
