/*
 * Animates a memory card. It pops in by scaling its container from 0 to 1 on start, can shrink
 * away, and flips by squashing its width to zero, swapping faces and widening again. A caller can
 * yield on FlipCR; when FlipCR turns the front face up it also plays the card's clip and waits for
 * its length. Touched forwards a tap to onSelect, and Init sets the clip and both sprites.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace LIN_VIS_Memorice_Initial_Syllable_1
{
    public class RotatingCard : MonoBehaviour
    {
        public float flipVelocity = 2f;
        public string syllable;
        public string id;
        public AudioSource audioSource;
        public Image frontImage;
        public Image backImage;
        public GameObject checkMark;

        public System.Action onSelect;

        public GameObject frontFace;
        public GameObject backFace;
        public Transform cardContainer;

        public bool flipped;

        // Start is called before the first frame update
        void Start()
        {
            StartCoroutine(Appear());
        }

        // Update is called once per frame
        void Update()
        {
        }

        IEnumerator Appear()
        {
            float t = 0f;
            while (t < 1)
            {
                // t rises by 4 per second, so the pop-in takes about a quarter second, eased by
                // SmoothStep.
                t = Mathf.Min(1, t + Time.deltaTime * 4);
                cardContainer.localScale = Vector3.one * Mathf.SmoothStep(0, 1, t);

                yield return new WaitForEndOfFrame();
            }
        }

        IEnumerator Disappear()
        {
            float t = 1f;
            while (t > 0)
            {
                t = Mathf.Max(0, t - Time.deltaTime * 4);
                cardContainer.localScale = Vector3.one * Mathf.SmoothStep(0, 1, t);

                yield return new WaitForEndOfFrame();
            }
        }

        public void Shrink()
        {
            StartCoroutine(Disappear());
        }


        /// <summary>
        /// True shows the front face and false the back face; the flag is set at once, before the
        /// animation ends.
        /// </summary>
        public IEnumerator FlipCR(bool f)
        {
            flipped = f;
            float t = 1f;
            // Scale down to flip
            while (t > 0)
            {
                // At the default flipVelocity of 2, each half of the flip lasts about half a
                // second, and the faces are swapped while the card has zero width so the swap
                // cannot be seen.
                t = Mathf.Max(0, t - Time.deltaTime * flipVelocity);
                cardContainer.localScale = new Vector3(Mathf.SmoothStep(0, 1, t), 1);

                yield return new WaitForEndOfFrame();
            }

            if (!flipped)
            {
                frontFace.SetActive(false);
                backFace.SetActive(true);
            }
            else
            {
                frontFace.SetActive(true);
                backFace.SetActive(false);
            }

            // Scale back to up
            while (t < 1)
            {
                t = Mathf.Min(1, t + Time.deltaTime * flipVelocity);
                cardContainer.localScale = new Vector3(Mathf.SmoothStep(0, 1, t), 1);

                yield return new WaitForEndOfFrame();
            }

            if (flipped)
            {
                audioSource.Play();
                // Waiting for the clip length keeps a caller that yields on this coroutine waiting
                // until the sound ends.
                yield return new WaitForSeconds(audioSource.clip.length);
            }
        }

        public void Touched()
        {
            onSelect?.Invoke();
        }

        internal void Init(AudioClip audioClip, Sprite front, Sprite back)
        {
            audioSource.clip = audioClip;
            frontImage.sprite = front;
            backImage.sprite = back;
        }
    }
}
