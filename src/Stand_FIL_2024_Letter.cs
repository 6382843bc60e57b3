/*
 * On click, plays this letter's sound and its scale animation; the clip is fetched once through a
 * Challenge component that is added on first use.
 */
using UnityEngine;

public class Stand_FIL_2024_Letter : MonoBehaviour
{
    public string letter;
    public AudioSource audioLetter;
    public AnimateScaleUpDown anim;

    private Challenge ch;

    private void OnMouseDown() {
        if(ch == null)
            ch = gameObject.AddComponent<Challenge> ();
        
        if(audioLetter.clip == null)
            audioLetter.clip = ch.GetAudioClipTeacherLetter(letter);

        if (audioLetter != null)
            audioLetter.Play ();
        
        anim.PlayBothAnimations ();
    }
}
