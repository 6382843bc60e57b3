/*
 * Shows one word and, on a hint, shows it with its first part coloured and optionally plays its
 * audio. Set and SetSyl both store the word and build colorizedWord as rich text: Set colours the
 * first character, and SetSyl colours the first syllable. Set shows the plain word right away,
 * while SetSyl leaves the text empty. ShowHint shows the coloured form for the clip's length, or
 * for 2 seconds, and then restores the plain word.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Manipulation_Integration_Syllabic_SubText : MonoBehaviour {
    public SylWord              word;      // word generated
    public string               colorHEX;
    public Text                 uiText;    // word
    char[]                      charArray; // to color and paste the words correctly
    string                      colorizedWord;
    AudioSource                 m_audioSource;

    void Awake() {
        m_audioSource = GetComponent<AudioSource>();
    }
    /// <summary>
    /// The text stays empty until ShowHint; only the first syllable is wrapped in a colour tag, and
    /// the later syllables are appended unchanged, so red with syllables "CA","SA" gives
    /// "&lt;color=\"#FF0000\"&gt;" plus the first syllable's display form, "&lt;/color&gt;" and
    /// then "SA".
    /// </summary>
    public void SetSyl(SylWord _word, Color32 _color, float ratio) {
        word                   = _word;
        colorHEX               = ColorUtility.ToHtmlStringRGB(_color);    // to colorize first syllable
        uiText.text            = "";
        SetFontSize(ratio);
        // colorize first syllable
        colorizedWord = "";
        for (int i = 0; i < word.syllables.Count; i++)
            colorizedWord += i == 0
            ? "<color=\"#" + colorHEX + "\">" + StringUtils.UCFirst(word.syllables[i].ToString().ToLower()) + "</color>"
            : word.syllables[i].ToString();
    }
    public void Set(SylWord _word, Color32 _color, float ratio) {
        word                   = _word;
        colorHEX               = ColorUtility.ToHtmlStringRGB(_color);    // to colorize first char
        // charArray holds the displayed form of the word, so the coloured first character lines up
        // with the plain text that uiText shows.
        charArray              = StringUtils.UCFirst(word.word.ToLower()).ToCharArray();
        uiText.text            = StringUtils.UCFirst(word.word.ToLower());
        SetFontSize(ratio);
        // colorize first char
        colorizedWord = "";
        for (int i = 0; i < charArray.Length; i++)
            colorizedWord += i == 0
            ? "<color=\"#" + colorHEX + "\">" + charArray[i].ToString().ToUpper() + "</color>"
            : charArray[i].ToString();
    }
    public void ShowHint(VFS soundVfs = null) {
        uiText.text = StringUtils.UCFirst(word.word.ToLower());
        // Stopping earlier hints keeps an old coroutine from restoring the plain text partway
        // through the new hint; the text is reset first in case a stopped hint left it coloured.
        StopAllCoroutines();
        StartCoroutine(ShowHintCR(soundVfs));
    }
    IEnumerator ShowHintCR(VFS soundVfs) {
        float delay = 2f;
        uiText.text = colorizedWord;
        if(soundVfs != null) {
            // The clip is looked up by the word's id, not by its displayed text.
            AudioClip audioClip = soundVfs.Get<AudioClip>(word.id, true);
            if(audioClip) {
                m_audioSource.clip = audioClip;
                m_audioSource.Play();
                yield return new WaitForSeconds(m_audioSource.clip.length);
            }
            else
                yield return new WaitForSeconds(delay);
        }
        else
            yield return new WaitForSeconds(delay);
        uiText.text = StringUtils.UCFirst(word.word.ToLower());
    }
    void SetFontSize(float ratio) {
        // A ratio of 100 gives size 25, and a ratio of 20 gives 5, which is raised to 10.
        int newSize = Mathf.RoundToInt(ratio / 4);
        // font size most be at least 10
        if(newSize < 10)
            newSize = 10;
        uiText.fontSize = newSize;
    }
}
