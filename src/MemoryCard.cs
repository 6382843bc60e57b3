/*
 * Shows a card that turns between back and front faces by squashing its container horizontally,
 * and can scale itself in or out. Update drives the appear and Shrink animations from t and sizec.
 * FlipCR squashes X to 0, swaps faces and grows back, and on turning face up plays its audio and
 * waits for it. Init fills optionId, id, ac and the front face either from ElementData or from
 * direct values; Touched forwards to onSelect.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MemoryCard : MonoBehaviour
{
    public float flipVelocity = 2;

    public string optionId;
    public string id;
    public string ac;

    public AudioSource audioSource;

    public Image frontImage;
    public Text frontText;
    public Image backImage;
    public GameObject checkMark;

    public class Data
    {
        public string id;
        public AudioClip audio;
        public Sprite image;
        public string text = "";
    }

    /// <summary>
    /// sizec above 0 means grow in, otherwise shrink out; t runs from 1 down to 0.
    /// </summary>
    int sizec;
    float t;

    public System.Action onSelect;
    public GameObject frontFace;
    public GameObject backFace;
    public Transform cardContainer;
    public bool flipped;
    internal MemoryCard other;

    void Start()
    {
        t = 1;
        sizec = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (t > 0)
        {
            // Rate 4 makes the scale animation last a quarter second.
            t = Mathf.Max(0, t - Time.deltaTime * 4);
            if (sizec > 0)
            {
                cardContainer.localScale = Vector3.one * Mathf.SmoothStep(0, 1, 1 - t);
            }
            else
            {
                cardContainer.localScale = Vector3.one * Mathf.SmoothStep(0, 1, t);
            }
        }
    }

    /// <summary>
    /// Restarting t with negative sizec makes Update scale from 1 down to 0.
    /// </summary>
    public void Shrink()
    {
        t = 1;
        sizec = -1;
    }

    public IEnumerator FlipCR(bool f)
    {
        flipped = f;
        // This local t shadows the field, so the flip leaves Update's countdown alone.
        float t = 1;
        while (t > 0)
        {
            // Each half of the flip lasts 1/flipVelocity seconds: 0.5 s with the default 2.
            t = Mathf.Max(0, t - Time.deltaTime * flipVelocity);
            cardContainer.localScale = new Vector3(Mathf.SmoothStep(0, 1, t), 1);
            yield return new WaitForEndOfFrame();
        }

        if (flipped)
        {
            frontFace.SetActive(true);
            backFace.SetActive(false);
        }
        else
        {
            frontFace.SetActive(false);
            backFace.SetActive(true);
        }

        while (t < 1)
        {
            t = Mathf.Min(1, t + Time.deltaTime * flipVelocity);
            cardContainer.localScale = new Vector3(Mathf.SmoothStep(0, 1, t), 1);
            yield return new WaitForEndOfFrame();
        }
        // Audio plays, and the coroutine waits for it, only when the card ends face up.
        if (flipped)
        {
            audioSource.Play();
            yield return new WaitForSeconds(audioSource.clip.length);
        }
    }

    public void Touched()
    {
        if (onSelect != null)
        {
            onSelect();
        }
    }

    /// <summary>
    /// Audio comes from the experience name audio for audioId. The front sprite changes only when
    /// spriteId is non-empty, and text only when frontText is assigned.
    /// </summary>
    internal void Init(ElementData data, string oid, string achievementCardId)
    {
        this.optionId = oid;
        this.id = data.audioId;
        this.ac = achievementCardId;
        this.audioSource.clip = Experience.GetExperienceNameAudio(data.audioId);

        if (data.spriteId != "")
        {
            frontImage.sprite = Experience.GetExperienceCardSprite(data.spriteId);
        }
        if (frontText)
        {
            frontText.text = data.GetText();
        }
    }

    /// <summary>
    /// A null sprite keeps the current front image; text is set only when frontText is assigned.
    /// </summary>
    internal void Init(string aid, AudioClip audio, Sprite sprite, string text, string oid, string achievementCardId)
    {
        this.optionId = oid;
        this.id = aid;
        this.ac = achievementCardId;
        this.audioSource.clip = audio;

        if (sprite)
        {
            frontImage.sprite = sprite;
        }

        if (frontText)
        {
            frontText.text = text;
        }
    }
}
