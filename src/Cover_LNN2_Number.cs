/*
 * On a click, plays the object's sound and its pop-up scale animation, fetching both components on
 * first use.
 */
using UnityEngine;

public class Cover_LNN2_Number : MonoBehaviour {

	private new AudioSource audio;
	private AnimateScalePopUp anim;

    private void OnMouseDown(){

        if( anim == null)
        {
            anim = GetComponent<AnimateScalePopUp>();
        }

        if(audio == null){
            audio = GetComponent<AudioSource>();
        }

        audio.Play();

        anim.TouchOneTime();
    }

}
