/*
 * Clicks move an Animator between an idle state and a moving state. Update starts a looping water
 * sound on entering the moving state and stops it on entering idle. A click while moving sets id
 * 0. A click in idle sets id 1 after notifying mainScript when fromAR is set. Every click fires
 * go, and StopTilda stops the sound and requests id 0 the same way.
 */
using UnityEngine;

public class Power_Tilda : Experience {
	int tildaIdle = Animator.StringToHash("Power Tilda State.power_tilda_idle");
	int tildaMove = Animator.StringToHash("Power Tilda State.power_tilda_move");

	bool tildaInIdle = true;
	bool tildaInMove = true;

	[HideInInspector]
	public bool fromAR;

	[HideInInspector]
	public Energy_Sources_Experience mainScript;

	private bool actived;

	private void Start() {
		anim = gameObject.GetComponent<Animator>();
		soundsHandler = GetComponent<SoundsHandler>();
		particlesHandler = GetComponent<ParticlesHandler>();

		SetAudio();
	}

	public void StopTilda() {
		sounds[0].Stop ();

		anim.SetInteger ("id", 0);
		anim.SetTrigger ("go");
	}

	void Update() {
		stateInfo = anim.GetCurrentAnimatorStateInfo (0);

		if (stateInfo.fullPathHash == tildaMove && tildaInMove) {
			tildaInIdle = true;
			tildaInMove = false;

			sounds[0].clip = soundsHandler.GetSound("power_tilda_water");
			sounds[0].Play ();
		} else if (stateInfo.fullPathHash == tildaIdle && tildaInIdle) {
			tildaInIdle = false;
			tildaInMove = true;

			sounds[0].Stop ();
		}
	}

	private void OnMouseDown() {
		// stateInfo is the copy cached by the last Update, so in any other state only go fires and
		// id is left unchanged.
		if (stateInfo.fullPathHash == tildaMove) {
			anim.SetInteger ("id", 0);
		} else if (stateInfo.fullPathHash == tildaIdle) {
			if (fromAR && mainScript != null)
			{
				mainScript.StopAllPlants();
				mainScript.RefreshWord3D(Energy_Sources_Experience.TYPE_ENERGY.TILDA);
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
