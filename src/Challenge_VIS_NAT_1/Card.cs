using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Challenge_VIS_NAT_1 {

/// <summary>
/// The card of the object being painted in Challenge_VIS_NAT_1_Draw: it shows the object's card
/// picture, says its name and pops when the painting is done.
/// </summary>
public class Card : Experience {
	public Image image;
	public float popScale = 1.2f;
	public float popTime = 0.3f;

	string experience;

	void Awake() {
		AddAudioSources(gameObject, 1);
		sounds = GetComponents<AudioSource>();
		SetAudioMixers(sounds, "Challenges", "Voice");
	}

	public void SetParams(string experience) {
		this.experience = experience;
		if (image != null) {
			image.sprite = GetExperienceCardSprite(experience);
		}
	}

	/// <summary>
	/// Plays the object's name on sounds[0].
	/// </summary>
	public void PlaySoundNameCard() {
		sounds[0].clip = GetAudioClipTeacherExperience(experience);
		sounds[0].Play();
	}

	public void CardPop() {
		StopAllCoroutines();
		StartCoroutine(Pop());
	}

	/// <summary>
	/// Grows to popScale and back to 1 in popTime.
	/// </summary>
	IEnumerator Pop() {
		float t = 0;
		while (t < 1) {
			t = Mathf.Min(1, t + Time.deltaTime / popTime);
			float s = Mathf.Lerp(1, popScale, 1 - Mathf.Abs(2 * t - 1));
			transform.localScale = Vector3.one * s;
			yield return null;
		}
	}
}
}
