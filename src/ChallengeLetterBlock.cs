/*
 * Shows one letter or string as a clickable block and, when it is clicked, plays the sound for it
 * from the VFS passed to Set. Set spaces out the characters and sizes the font and rect from
 * ratio. A click disables the button, and the ButtonPressed coroutine maps a single letter to a
 * sound name and plays the clip. The button is re-enabled after the clip plus 0.1 s.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeLetterBlock : MonoBehaviour
{
    public string str;
    public string strNormalized;
    public string i18;
    public Text uiText;
    public Button uiButton;
    public string type = "";

    private RectTransform m_rect;
    private VFS vfs;
    private AudioSource m_audioSource;

    void Awake()
    {
        m_rect = GetComponent<RectTransform>();
        uiButton.onClick.AddListener(OnClick);
        // A spatialBlend of 0 makes the added source fully 2D, so the letter sounds the same
        // wherever the block sits.
        m_audioSource = gameObject.AddComponent<AudioSource>();
        m_audioSource.spatialBlend = 0.0f;
    }

    public void Set(string i18id, string s, string sn, string t = "",  float ratio = 1, VFS soundVFS = null)
    {
        i18 = i18id;
        str = s;
        strNormalized = sn;
        type = t;
        vfs = soundVFS;

        string textWithSpacing = "";
        char[] arrayText = s.ToCharArray();
        foreach (char c in arrayText)
        {
            // Each character is followed by two spaces and Trim drops the trailing ones, so "sol"
            // shows as "s  o  l".
            textWithSpacing = textWithSpacing + c + "  ";
        }

        // ratio is a float, so the halving is not truncated. A ratio of 100 gives font size 55 and
        // a 300 by 100 rect for three letters.
        int fontSize = Mathf.RoundToInt(ratio / 2) + 5;
        uiText.fontSize = fontSize;
        uiText.text = textWithSpacing.Trim();
        m_rect.sizeDelta = new Vector2(ratio * arrayText.Length, ratio);
    }

    private void OnClick()
    {
        // Stays off until ButtonPressed ends, so repeated clicks can't stack sounds.
        uiButton.interactable = false;
        StartCoroutine(ButtonPressed());
    }

    IEnumerator ButtonPressed()
    {
        // handle multiple tones (symbol_1, symbol_2)
        string normalizedStr = strNormalized.ToLower();

        Debug.Log("<resource>" + normalizedStr);

        if (normalizedStr.Length == 1)
        {
            bool containsHashKeys = false;
            normalizedStr = normalizedStr.Replace("ñ", "nn");

            // hardcoding FTW

            if (i18 == "cow" || i18 == "school" || i18 == "telescope")
            {
                normalizedStr = normalizedStr.Replace("c", "c_2");
                containsHashKeys = true;
            }

            if (i18 == "crocodile")
            {
                normalizedStr = normalizedStr.Replace("c", "c_2");
                normalizedStr = normalizedStr.Replace("r", "r_2");
                containsHashKeys = true;
            }

            if (i18 == "spider")
            {
                normalizedStr = normalizedStr.Replace("r", "r_2");
                containsHashKeys = true;
            }

            // fall back to main sound
            if (!containsHashKeys)
            {
                normalizedStr = normalizedStr.Replace("c", "c_1");
                normalizedStr = normalizedStr.Replace("g", "g_1");
                normalizedStr = normalizedStr.Replace("r", "r_1");
                normalizedStr = normalizedStr.Replace("y", "y_1");
                normalizedStr = normalizedStr.Replace("z", "z_1");
            }
        }

        // sound
        if (vfs != null)
        {
            // A click while a clip is still playing skips the sound but still waits 0.1 s before
            // re-enabling the button.
            if (!m_audioSource.isPlaying)
            {
                AudioClip clip = vfs.Get<AudioClip>(normalizedStr);
                if (clip == null)
                {
                    clip = vfs.Get<AudioClip>(normalizedStr + "_1");
                }

                if (clip)
                {
                    m_audioSource.clip = clip;
                    m_audioSource.Play();
                    yield return new WaitForSeconds(clip.length);
                }
            }
        }

        yield return new WaitForSeconds(.1f);

        uiButton.interactable = true;
    }
}
