/*
 * Lays out a word as one Text per character, grouped by syllable, and plays syllable audio while
 * coloring and animating each group. SetWord must be called first. It destroys the previous
 * letters, builds the new ones side by side, stores the clips, and scales the container to fit the
 * canvas. Each playback method starts one coroutine and keeps it in currentCorroutine, so starting
 * another stops the one that is running. Each sequence clears that field and calls onEnd when it
 * finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WordSyllabeView : Experience
{
    public Text syllabePrefab;
    public RectTransform syllabeContainer;
    public AudioSource audioSource;
    public Color flatColor;
    public Color hlColor;
    /// <summary>
    /// Multiplies each glyph's font advance to get the width of that letter's box.
    /// </summary>
    public float textScaleCorrection = 2f;

    /// <summary>
    /// One inner array per syllable and one Text per character; null when nothing is shown.
    /// </summary>
    Text[][] currentSyllabes;
    /// <summary>
    /// padding widens the container beyond the letters; marging is the width kept free of the
    /// canvas when fitting.
    /// </summary>
    public float padding;
    public float marging;
    /// <summary>
    /// Indexed like currentSyllabes, so it needs a clip for every syllable the sequences reach.
    /// </summary>
    AudioClip[] syllabeSounds;
    public void Clear()
    {
        if (currentSyllabes != null)
        {
            // destroy all syllables
            foreach (var syllabes in currentSyllabes)
            {
                foreach (var syllabe in syllabes)
                {
                    Destroy(syllabe.gameObject);
                }
            }
        }
        currentSyllabes = null;
    }

    /// <summary>
    /// Scales the whole view to 0.8 on tablets and 0.5 elsewhere.
    /// </summary>
    void Start()
    {
        if (WelveLorInfo.IsTablet())
        {
            transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        else
        {
            transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }
        
    }


    public void SetWord(string[] syllabes, AudioClip[] sounds)
    {
        Clear();

        currentSyllabes = new Text[syllabes.Length][];

        float pos = 0;
        syllabeSounds = sounds;

        for (int i = 0; i < syllabes.Length; i++)
        {
            currentSyllabes[i] = new Text[syllabes[i].Length];
            for (int j = 0; j < syllabes[i].Length; j++)
            {
                Text syllabe = Instantiate(syllabePrefab, syllabeContainer);

                syllabe.text = syllabes[i][j].ToString();

                // Requests the character in the font texture first so GetCharacterInfo can find it
                // in a dynamic font. If the lookup fails, the prefab's width is kept.
                syllabe.font.RequestCharactersInTexture(syllabes[i][j].ToString(), syllabe.fontSize, syllabe.fontStyle);
                Debug.Log("dyn: " + syllabe.font.dynamic.ToString());

                CharacterInfo char_info = new CharacterInfo();
                if (syllabe.font.GetCharacterInfo(syllabes[i][j], out char_info, syllabe.fontSize, syllabe.fontStyle))
                {
                    syllabe.rectTransform.sizeDelta = new Vector2(char_info.advance * textScaleCorrection, syllabe.rectTransform.sizeDelta.y);
                }
                else
                    Debug.LogWarning("unable to get character info " + syllabes[i][j].ToString());
                Debug.Log(char_info.glyphWidth);


                syllabe.rectTransform.localPosition = new Vector2(pos, 0);
                syllabe.color = flatColor;
                currentSyllabes[i][j] = syllabe;

                // Each letter starts where the previous one ended, so pos ends as the total width
                // of all letters.
                pos += syllabe.rectTransform.rect.width;
            }
        }


        // size and fit
        var canvas = GetComponentInParent<Canvas>();

        syllabeContainer.sizeDelta = new Vector2(pos + padding, syllabeContainer.sizeDelta.y);

        // When the container is wider than the canvas minus marging, it is scaled down to fit
        // exactly. Example: letters 900 wide with padding 100 make 1000; a canvas 800 wide with
        // marging 40 gives a scale of 760/1000 = 0.76.
        if (syllabeContainer.sizeDelta.x > (canvas.GetComponent<RectTransform>().rect.width - marging))
        {
            syllabeContainer.localScale = Vector3.one * ((canvas.GetComponent<RectTransform>().rect.width - marging) / syllabeContainer.sizeDelta.x);
        }
        else
        {
            syllabeContainer.localScale = Vector3.one;
        }
    }

    void setColor(int syllabeIndex, Color color)
    {
        for (int j = 0; j < currentSyllabes[syllabeIndex].Length; j++)
        {
            currentSyllabes[syllabeIndex][j].color = color;
        }
    }

    void Animate(int syllabeIndex)
    {
        for (int j = 0; j < currentSyllabes[syllabeIndex].Length; j++)
        {
            // Each letter must carry a Count_Syllables_Letter component, so the prefab needs one.
            currentSyllabes[syllabeIndex][j].GetComponent<Count_Syllables_Letter>().AnimateOnTouch();
        }
    }


    IEnumerator currentCorroutine;

    /// <summary>
    /// Stops the tracked sequence without calling its onEnd.
    /// </summary>
    public void StopCurrent()
    {
        if (currentCorroutine != null)
        {
            StopCoroutine(currentCorroutine);
            currentCorroutine = null;
        }
    }

    /// <summary>
    /// For each syllable: highlight it, say its number (counting from 1) through the teacher clips,
    /// then animate it and play its own clip. Each clip is followed by 0.25 s, and the syllable
    /// then returns to the flat color.
    /// </summary>
    public IEnumerator PlayEnumeratedSequence(System.Action onEnd = null)
    {


        for (int i = 0; i < currentSyllabes.Length; i++)
        {
            setColor(i, hlColor);
            audioSource.clip = GetAudioClipTeacherNumber((i+1).ToString());
            audioSource.Play();


            yield return new WaitForSeconds(audioSource.clip.length + 0.25f);

            Animate(i);
            audioSource.clip = syllabeSounds[i];
            audioSource.Play();

            
            yield return new WaitForSeconds(audioSource.clip.length + 0.25f);


            setColor(i, flatColor);
        }

        currentCorroutine = null;
        onEnd?.Invoke();
    }

    public IEnumerator PlaySequence(System.Action onEnd = null)
    {
        for (int i = 0; i < currentSyllabes.Length; i++)
        {
            setColor(i, hlColor);
            Animate(i);
            audioSource.clip = syllabeSounds[i];
            audioSource.Play();
            yield return new WaitForSeconds(audioSource.clip.length + 0.25f);

            setColor(i, flatColor);
        }

        currentCorroutine = null;
        onEnd?.Invoke();
    }

    public void Play(System.Action onEnd)
    {
        if (currentCorroutine != null)
        {
            StopCoroutine(currentCorroutine);
        }


        StartCoroutine(currentCorroutine = PlaySequence(onEnd));
    }

    public void PlayEnumerated(System.Action onEnd)
    {
        if (currentCorroutine != null)
        {
            StopCoroutine(currentCorroutine);
        }


        StartCoroutine(currentCorroutine = PlayEnumeratedSequence(onEnd));
    }


    /// <summary>
    /// Highlights and animates only the first syllable and leaves it highlighted when done.
    /// </summary>
    IEnumerator PlayFirstLetterSequence(System.Action onEnd)
    {
        setColor(0, hlColor);
        Animate(0);
        audioSource.clip = syllabeSounds[0];
        audioSource.Play();
        yield return new WaitForSeconds(audioSource.clip.length);

        currentCorroutine = null;
        onEnd?.Invoke();
    }

    public void PlayFirstLetter(System.Action onEnd)
    {
        if (currentCorroutine != null)
        {
            StopCoroutine(currentCorroutine);
        }

        StartCoroutine(currentCorroutine = PlayFirstLetterSequence(onEnd));
    }

    /// <summary>
    /// Uses syllable 0's highlight and clip but animates syllable 1 halfway through the clip, so
    /// the word needs at least two syllables.
    /// </summary>
    public IEnumerator PlayLastLetterSequence(System.Action onEnd)
    {
        setColor(0, hlColor);
        audioSource.clip = syllabeSounds[0];
        audioSource.Play();
        yield return new WaitForSeconds(audioSource.clip.length / 2);
        Animate(1);
        yield return new WaitForSeconds(audioSource.clip.length / 2);

        currentCorroutine = null;
        onEnd?.Invoke();
    }

    /// <summary>
    /// Returns the Coroutine so a caller can yield on it.
    /// </summary>
    public Coroutine PlayLastLetter(System.Action onEnd = null)
    {
        if (currentCorroutine != null)
        {
            StopCoroutine(currentCorroutine);
        }

        return StartCoroutine(currentCorroutine = PlayLastLetterSequence(onEnd));
    }

    void Update()
    {
    }
}
