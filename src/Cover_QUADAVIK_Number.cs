/*
 * On click, plays the spoken number for letter and both scale animations. The clip is fetched
 * once, through a Challenge component added to this object on the first click, and is then kept on
 * the AudioSource.
 */
using UnityEngine;

public class Cover_QUADAVIK_Number : MonoBehaviour {
    public string letter;
    public AudioSource audioLetter;
    public AnimateScaleUpDown anim;
    Challenge ch;

    void OnMouseDown () {
        if (ch==null){
            ch = gameObject.AddComponent<Challenge>();
        }

        if (audioLetter != null && audioLetter.clip == null) {
            audioLetter.clip = ch.GetAudioClipTeacherNumber(letter);
        }

        if (audioLetter!=null) {
            audioLetter.Play();
        }
        
        anim.PlayBothAnimations();
    }
}
