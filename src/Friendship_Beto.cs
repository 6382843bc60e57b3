/*
 * Plays spoken friendship clips and drives the Beto animations. Each click draws a new clip number
 * and a new animation id, neither equal to the previous one.
 */
using UnityEngine;

public class Friendship_Beto : Experience {

	private int lastNS = -1, lastNA = -1, nr;
	[HideInInspector]
	public Beto_Hub beto;

	void Start ()
    {
        soundsHandler = GetComponent<SoundsHandler>();
		SetAudio();
		// Picks one of clips 1 to 4 to play at start, passing 2f to PlayFromClip.
		lastNS = UnityEngine.Random.Range(1, 5);
		PlayFromClip(soundsHandler.GetSound("friendship_beto_" + lastNS), 2f);
	}

	public void OnMouseDown()
    {
        // Redraws until the number differs from the last one. With lastNS at 3, for example, only
        // 1, 2 or 4 can be kept.
        do
        {
			nr = Random.Range(1, 5);
		} while (lastNS == nr);
		PlayFromClip(soundsHandler.GetSound("friendship_beto_" + nr), 0f);
		lastNS = nr;

		// lastNA starts at -1, so the first draw of 0 to 2 is always accepted.
		do
        {
			nr = UnityEngine.Random.Range(0, 3);
		} while (lastNA == nr);
		// beto must already be set, which the experience builder does, or this click throws.
		beto.anim.SetInteger("id", nr);
		beto.anim.SetTrigger("go");
		lastNA = nr;
    }

    private void SetAudio()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Experience", "Character");
    }
}
