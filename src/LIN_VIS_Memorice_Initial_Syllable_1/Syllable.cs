/*
 * Shows a text label with an audio clip or hides it, and on click fires the animator's "shoot"
 * trigger and plays the clip. ShowSyllable sets the clip that OnClick plays.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LIN_VIS_Memorice_Initial_Syllable_1
{
    public class Syllable : MonoBehaviour
    {
        public AudioSource audioSource;
        public Text text;
        public Animator animator;

        public void OnClick()
        {
            animator.SetTrigger("shoot");
            audioSource.Play();
        }

        public void ShowSyllable(string txt, AudioClip clip)
        {
            text.gameObject.SetActive(true);
            text.text = txt;
            audioSource.clip = clip;
        }

        public void HideSyllable()
        {
            text.gameObject.SetActive(false);
        }

        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
