/*
 * Clicks drive an Animator between an idle state and a pumping state, and Update keeps a looping
 * pump sound in step with the current state of layer 0. A click in pump sets id 0. A click in idle
 * sets id 1 after notifying mainScript when fromAR is set. Every click fires the go trigger, and
 * StopPetrol does the same with id 0 and also stops the sound.
 */
using UnityEngine;

public class Power_Petrol : Experience {
	int petrolIdle = Animator.StringToHash("Power Petrol State.power_petrol_idle");
	int petrolPump = Animator.StringToHash("Power Petrol State.power_petrol_pump");

	/// <summary>
	/// Both latches start true, so the first sight of either state acts once, and entering one
	/// state re-arms the other.
	/// </summary>
	bool petrolInPump = true;
	bool petrolInIdle = true;

	[HideInInspector]
	public bool fromAR;

	[HideInInspector]
	public Energy_Sources_Experience mainScript;

	private void Start() {
		soundsHandler = GetComponent<SoundsHandler>();
		anim = gameObject.GetComponent<Animator>();

		SetAudio();
	}

	public void StopPetrol() {
		sounds[0].Stop ();

		anim.SetInteger ("id", 0);
		anim.SetTrigger ("go");
	}

	void Update()
	{
		stateInfo = anim.GetCurrentAnimatorStateInfo (0);

		if (stateInfo.fullPathHash == petrolPump && petrolInPump ) {
			petrolInPump = false;
			petrolInIdle = true;

			sounds[0].clip = soundsHandler.GetSound("power_petrol_effect_1");
			sounds[0].Play ();
		} else if (stateInfo.fullPathHash == petrolIdle && petrolInIdle) {
			petrolInPump = true;
			petrolInIdle = false;

			sounds[0].Stop ();
		}
	}

	private void OnMouseDown() {
		if (stateInfo.fullPathHash == petrolPump) {
			anim.SetInteger ("id", 0);
		} else if (stateInfo.fullPathHash == petrolIdle) {
			if (fromAR && mainScript != null)
			{
				mainScript.StopAllPlants();
				mainScript.RefreshWord3D(Energy_Sources_Experience.TYPE_ENERGY.PETROL);
			}

			anim.SetInteger ("id", 1);
		}

		anim.SetTrigger ("go");
	}

	public void SetAudio() {

		AddAudioSources (this.gameObject, 1);
		sounds = GetComponents<AudioSource> ();
		sounds [0].loop = true;

		SetAudioMixers(sounds, "Experience", "Character");

	}

}
