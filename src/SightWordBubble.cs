using UnityEngine;

/// <summary>
/// The bubble of a sight word: touching it says the word, the clip named idWord among those the
/// scene's SightWordSoundController holds.
/// </summary>
public class SightWordBubble : MonoBehaviour
{
	public string idWord;

	private AudioSource audioSource;

	void OnMouseDown()
	{
		SightWordSoundController sounds = FindObjectOfType<SightWordSoundController>();
		if (sounds == null)
			return;

		AudioClip clip = sounds.audioClipList.Find(c => c != null && c.name == idWord);
		if (clip == null)
			return;

		if (audioSource == null)
			audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.clip = clip;
		audioSource.Play();
	}
}
