/*
 * Plays a click sound on a Unity UI element and can give the element a brief scale pulse.
 * PlaySoundTouchButton is the entry point: it sets the start flag, runs the two scaling coroutines
 * when scaleInTouch is set, picks a clip from buttonSounds and plays it. With openAndClose set,
 * successive calls alternate between the first and second clip, tracked by openButton. Both
 * coroutines use rect, which Start fills.
 */
using System.Collections;
using UnityEngine;

namespace CaldaRio
{
    public class UIButtonSound : MonoBehaviour
    {
        [Tooltip("Will be play open and close sound or only open.")]
        public bool openAndClose;
        /// <summary>
        /// Flips only when audioSource is assigned; false means the next toggled call uses the
        /// first clip.
        /// </summary>
        private bool openButton;
        public AudioSource audioSource;
        private RectTransform rect;
        private Vector3 velocityStart;
        private bool start;
        [Tooltip("Clips of open and close a button")]
        public AudioClip[] buttonSounds;
        public bool scaleInTouch = true;

        void Start()
        {
            rect = GetComponent<RectTransform>();
        }

        void SetAudioSourceInMoment()
        {
        }

        private void StarAnimation()
        {
            // start has just been set by the caller, so this mainly checks that the component is
            // active and enabled, which StartCoroutine needs.
            if (start && isActiveAndEnabled)
            {
                StartCoroutine(scaleInObject());
                StartCoroutine(scaleOutObject());
            }
        }

        public void PlaySoundTouchButton()
        {
            start = true;
            SetAudioSourceInMoment();
            if (scaleInTouch)
            {
                StarAnimation();
            }
            if (openAndClose == true)
            {
                if (openButton == true)
                {
                    if (audioSource)
                    {
                        if(buttonSounds != null)
                        {
                            // With openAndClose set, buttonSounds needs at least two entries,
                            // because index 1 is read here.
                            audioSource.clip = buttonSounds[1];
                        }
                        openButton = false;
                    }
                }
                else
                {
                    if (audioSource)
                    {
                        if (buttonSounds != null)
                        {
                            audioSource.clip = buttonSounds[0];
                        }
                        openButton = true;
                    }
                }
            }
            else
            {
                if (buttonSounds != null)
                {
                    audioSource.clip = buttonSounds[0];
                }
            }
            if (audioSource != null)
            {
                audioSource.Play();
            }
        }

        public IEnumerator scaleInObject()
        {
            Vector3 destination = new Vector3(1.3f, 1.3f, 1.3f);
            // This is a single Lerp step, not a loop: at 60 fps the factor is about 0.05, so a
            // scale of 1 moves only to about 1.015 toward 1.3.
            rect.localScale = Vector3.Lerp(rect.localScale, destination, 3f * Time.deltaTime);
            yield return new WaitForSeconds(0f);
        }

        public IEnumerator scaleOutObject()
        {
            yield return new WaitForSeconds(0.2f);
            Vector3 destination = new Vector3(1f, 1f, 1f);
            // After 0.2 s this takes one spring step back toward unit scale. velocityStart keeps
            // the spring velocity from one press to the next.
            rect.localScale = MotionEffects.LerpSpring(rect.localScale, destination, ref velocityStart, 0.7f, 0.3f);
            start = false;
            yield return new WaitForSeconds(0f);
        }
    }
}
