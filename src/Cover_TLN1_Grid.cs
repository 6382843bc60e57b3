/*
 * Drives the vowel grid shown on the cover canvas. Init plays the prompt and loads the five letter
 * sprites. Papers call ActiveLower to light a vowel's card and ReviewIfFinish to record it, and
 * once all five flags are set a random congratulation plays.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Cover_TLN1_Grid : Challenge
{

	public List<Cover_TLN1_VocalGrid> lowerVocals;

	public Image letter_a;
	public Image letter_e;
	public Image letter_i;
	public Image letter_o;
	public Image letter_u;
	public AudioSource audioIntro;
	
	private bool doneA;
	private bool doneE;
	private bool doneI;
	private bool doneO;
	private bool doneU;
	
	public void Init(AudioClip audio)
	{
		if (audioIntro != null)
		{
			audioIntro.clip = audio;
			audioIntro.Play();
		}

		string letterSprIdle = "activity_trace_letter_cursive_fill_lowercase_";
		string region = "";

		// Region suffix is "_mx" for MX, "_co" for CO and none otherwise, so "a" in MX loads
		// "activity_trace_letter_cursive_fill_lowercase_a_mx".
		if (DataController.instance.FromMX()) region = "_mx";
		else if (DataController.instance.FromCO()) region = "_co";

		letter_a.sprite = ABManager.GetInstance().GetAsset<Sprite>(letterSprIdle + "a" + region);
		letter_e.sprite = ABManager.GetInstance().GetAsset<Sprite>(letterSprIdle + "e" + region);
		letter_i.sprite = ABManager.GetInstance().GetAsset<Sprite>(letterSprIdle + "i" + region);
		letter_o.sprite = ABManager.GetInstance().GetAsset<Sprite>(letterSprIdle + "o" + region);
		letter_u.sprite = ABManager.GetInstance().GetAsset<Sprite>(letterSprIdle + "u" + region);
	}

	public void ActiveLower(string l)
	{
		foreach (Cover_TLN1_VocalGrid item in lowerVocals)
		{
			// The input is upper-cased before comparison, so "e" lights a cell whose letter is
			// "E".
			if(item.letter == l.ToUpper()) { item.SetActive(); }
		}
	}

    public void ReviewIfFinish(string l)
    {
        switch (l)
        {
            case "a":
                doneA = true;
                break;
            case "e":
                doneE = true;
                break;
            case "i":
                doneI = true;
                break;
            case "o":
                doneO = true;
                break;
            case "u":
                doneU = true;
                break;
            // Anything but a lower-case vowel, such as a number from a paper, returns without
            // checking completion.
            default:
                return;
        }

        // The flags never reset, so after the fifth vowel every further vowel replays the
        // congratulation.
        if(doneA && doneE && doneI && doneO && doneU) {
            PlayCongrats();
        }
    }

    public void PlayCongrats()
    {
        if (audioIntro != null) {
            audioIntro.clip = ChallengeController.instance.GetAudioClipRandomCongratulation(false);
            audioIntro.Play(3);
        }
    }

}
