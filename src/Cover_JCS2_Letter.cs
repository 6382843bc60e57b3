/*
 * Clicking plays the teacher audio for letter and the scale animation. The Challenge component and
 * the clip are created on the first click and reused afterwards.
 */
using UnityEngine;
public class Cover_JCS2_Letter : MonoBehaviour {
    public string letter;
    public AudioSource audioLetter;
    public AnimateScaleUpDown anim;

    private Challenge ch;

    void OnMouseDown() {
        if (ch == null) {
            ch = gameObject.AddComponent<Challenge>();
        }

        if (audioLetter.clip == null) {
            audioLetter.clip = ch.GetAudioClipTeacherLetter(letter);
        }

        if (audioLetter != null) {
            audioLetter.Play();
        }
        anim.PlayBothAnimations();
    }
}
