using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps the number game's placement bases and plays their feedback sounds on one shared source.
/// </summary>
public class Cover_LNN2_Bases : MonoBehaviour
{
    // Bases list
    public List<Cover_LNN2_Point_Base> bases;

    [Header("Sounds")]
    public AudioSource audioBase;
    public AudioClip correct;
    public AudioClip wrong;
    public AudioClip companion;

    [Header("Materials")]
    public Material green;
    public Material red;
    public Material white;

    // Get an empty base
    public Cover_LNN2_Point_Base GetFirstEmptyBase(){
        foreach(Cover_LNN2_Point_Base b in bases){
            if (b.empty){
                return b;
            }
        }
        return null;
    }

    // The base is already placed in his spot (not draging)
    public void Ready(){
        // Companion sound only when every base is ready; an empty list also counts as ready.
        bool ready = true;
        foreach(Cover_LNN2_Point_Base b in bases){
            if(!b.ready){
                ready = false;
            }
        }

        // IF ALL BASES ARE PLACE IN THEY SPOT, PLAY COMPANION SOUND
        if(ready){
            PlayCompanion();
        }
    }

    // Are there any empty bases?
    public bool BasesEmpty(){
        bool empty = false;
        foreach (Cover_LNN2_Point_Base b in bases)
        {
            if (b.empty)
            {
                empty = true;
            }
        }
        return empty;
    }

    public void PlayCorrect()
	{
		// Shared source: a new clip cuts off whatever this source was playing.
		audioBase.clip = correct;
		audioBase.Play();
	}

	public void PlayWrong()
	{
		audioBase.clip = wrong;
		audioBase.Play();
	}

    IEnumerator PlayCompanionInTime(){
        // The one-second wait lets the last correct sound play before the companion one.
        yield return new WaitForSeconds(1);

		audioBase.clip = companion;
		audioBase.Play();
    }

    public void PlayCompanion(){
        StartCoroutine(PlayCompanionInTime());
    }
}
