using UnityEngine;

namespace Challenge_VIS_NAT_1 {
/// <summary>
/// Card of the experience being painted: speaks its name and pops with the correct animation when
/// the pattern is completed.
/// </summary>
public class Card : Experience {
	int cardCorrect = Animator.StringToHash("Card State.card_correct");

	private string experienceId;
	private bool popping;

	void Start () {
		anim = GetComponent<Animator>();
		AddAudioSources(gameObject, 1);
		sounds = GetComponents<AudioSource>();
	}

	void Update () {
		// The bool is cleared once the animator is in the correct state, so the pop plays once.
		if (popping && anim.GetCurrentAnimatorStateInfo(0).fullPathHash == cardCorrect) {
			anim.SetBool("touch_correct", false);
			popping = false;
		}
	}

	public void SetParams(string experience) {
		experienceId = experience;
	}

	public void PlaySoundNameCard() {
		sounds[0].clip = GetAudioClipTeacherExperience(experienceId);
		SetAudioMixer(sounds[0], "Challenges", "Voice");
		sounds[0].Play();
	}

	public void CardPop() {
		anim.SetBool("touch_correct", true);
		popping = true;
	}
}
}
