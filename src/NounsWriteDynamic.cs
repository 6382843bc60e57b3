/*
 * Runs a spelling exercise: optionCount words are drawn one at a time from the banks, and the
 * player types each word and presses evaluate. NewGame sets up a word with optional text and image
 * hints, and OnPressPlayHint plays the hint clip, prefix clip and word clip. OnPressEval compares
 * the typed text with the expected word, tolerating one accent difference. FailCR or WinCR then
 * gives spoken feedback. WinCR moves to the next word until none are left, then calls onFinish.
 * The busy and playingHint flags keep evaluation from overlapping with feedback or hint playback.
 */
using System.Collections;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class NounsWriteOptionData
{
    public string imageId, hintAudioId, hintText, prefixId, audioId, text;
    public OptionData optionData;
}

public class NounsWriteOptionsBank : ChallengeOptionBank<NounsWriteOptionData> { }


public class NounsWriteDynamic : ChallengeDynamic
{
    public bool playWord = true;
    public NounsWriteOptionsBank[] optionsBanks;
    public TMP_Text hintText;
    public TMP_Text wordText;
    public TMP_InputField inputField;
    public Image image;
    public int optionCount;
    int optionsLeft;
    public bool useTextHint, useImageHint;
    public Button evalButton;

    [System.Serializable]
    public class SoundPrefix
    {
        public string id;
        public string audioId;
        public string text;

        [HideInInspector]
        public AudioClip clip;
    }

    AudioClip wordPrefixClip;

    public string missingAccentAudioId;
    public string missingAccentText;
    AudioClip missingAccentClip;
    public string extraAccentAudioId;
    public string extraAccentText;
    AudioClip extraAccentClip;
    public string congratulationAudioId;
    public string congratulationText;
    AudioClip congratulationClip;
    public string tryTogetherAudioId;
    public string tryTogetherText;
    AudioClip tryTogetherClip;
    public string tryAgainAudioId;
    public string tryAgainText;
    AudioClip tryAgainClip;

    public GameObject checkmark;

    public SoundPrefix[] prefixes;
    public AudioSource soundRight;
    public AudioSource soundWrong;

    bool playingHint;
    public Transform buttonPlayHint;

    NounsWriteOptionData currentOption;
    AudioClip currentOptionHintClip, currentWordClip;

    bool busy;

    public override int GetTotalOptions()
    {
        return optionCount;
    }

    /// <summary>
    /// Plays each available clip in turn and waits for its length, keeping the evaluate button
    /// disabled until all have finished.
    /// </summary>
    IEnumerator PlayHintCR()
    {
        evalButton.interactable = false;
        playingHint = true;
        if (currentOptionHintClip)
        {
            audioSource.clip = currentOptionHintClip;
            audioSource.Play();
            yield return new WaitForSeconds(audioSource.clip.length);
        }

        // A prefix clip exists only when the current word names a prefix id.
        if (wordPrefixClip)
        {
            audioSource.clip = wordPrefixClip;
            audioSource.Play();
            yield return new WaitForSeconds(audioSource.clip.length);
        }

        if (playWord)
        {
            audioSource.clip = currentWordClip;
            audioSource.Play();
            yield return new WaitForSeconds(audioSource.clip.length);
        }
        playingHint = false;
        evalButton.interactable = true;
    }

    public void OnPressPlayHint()
    {
        if (!playingHint)
        {
            UIViewsController.instance.HideHandHint();
            StartCoroutine(PlayHintCR());
        }
    }

    IEnumerator NewGame()
    {
        wordText.gameObject.SetActive(false);
        var option = optionsBanks.GetOption();
        if (useTextHint)
        {
            hintText.text = option.hintText;
            hintText.gameObject.SetActive(true);
        }
        else
            hintText.gameObject.SetActive(false);

        if (useImageHint)
        {
            image.sprite = GetSprite(option.imageId);
            image.gameObject.SetActive(true);
        }
        else
            image.gameObject.SetActive(false);

        currentOption = option;
        // An empty hintAudioId leaves no hint clip, so PlayHintCR skips that step.
        currentOptionHintClip = option.hintAudioId != "" ? GetAudioClip(option.hintAudioId) : null;
        currentWordClip = GetAudioClip(option.audioId);
        if (currentOption.prefixId != "")
            wordPrefixClip = GetAudioClip(prefixes.First(p => p.id == currentOption.prefixId).audioId);
        else
            wordPrefixClip = null;
        // Evaluation stays off while the instruction plays, then is re-enabled after waiting for
        // the clip's length.
        evalButton.interactable = false;
        inputField.text = "";
        checkmark.SetActive(false);

        PlayInstruction();
        yield return new WaitForSeconds(audioSource.clip.length);

        // Points the hand hint at the play-hint button once the instruction ends; pressing that
        // button hides it.
        UIViewsController.instance.ShowHandHint(buttonPlayHint, buttonPlayHint, 2, 25, true, UIViewsController.HHMode.CLICK);
        evalButton.interactable = true;

        // Mistakes are counted per word, so the reveal after three failures applies to each word
        // separately.
        mistakes = 0;
    }

    public void OnInputFieldChanged()
    {
    }

    /// <summary>
    /// True when e is a lowercase accented vowel and a is its plain form, as with 'á' against 'a'.
    /// </summary>
    bool IsMissingAccent(char e, char a)
    {
        if ((e == 'á' && a == 'a') || (e == 'é' && a == 'e') || (e == 'í' && a == 'i') || (e == 'ó' && a == 'o') || (e == 'ú' && a == 'u'))
            return true;
        return false;
    }

    public void OnPressEval()
    {
        if (busy || playingHint)
            return;

        evalButton.interactable = false;
        bool failed = false;

        int missing = 0, extra = 0;
        // Both sides are lowercased, so case never counts as a mistake and IsMissingAccent only
        // needs lowercase vowels.
        var input = inputField.text.ToLower();
        // Any length difference fails at once; only same-length inputs are compared character by
        // character.
        if (input.Length != currentOption.text.Length)
            failed = true;
        else
        {
            var expec = currentOption.text.ToLower();
            for (int i = 0; i < input.Length && !failed; i++)
            {
                if (input[i] != expec[i])
                {
                    // Expected accented but typed plain counts as missing; typed accented but
                    // expected plain counts as extra. Any other mismatch fails and stops the loop.
                    if (IsMissingAccent(expec[i], input[i]))
                        missing++;
                    else if (IsMissingAccent(input[i], expec[i]))
                        extra++;
                    else
                        failed = true;
                }
            }

            // Only one accent slip is tolerated: for "papá", typing "pápa" gives one extra and one
            // missing and fails.
            if (missing + extra > 1)
                failed = true;
        }

        if (failed)
        {
            mistakes++;
            StartCoroutine(FailCR());
        }
        else
            StartCoroutine(WinCR(extra == 1 ? 1 : (missing == 1 ? -1 : 0) ));
    }

    int mistakes = 0;

    IEnumerator FailCR()
    {
        busy = true;
        soundWrong.Play();
        yield return new WaitForSeconds(1);
        onWrongOption(currentOption.optionData);

        // From the third failure on the same word, plays the try-together line and reveals the
        // word.
        if (mistakes >= 3)
        {
            PlayInstruction(tryTogetherClip, tryTogetherText);
            wordText.gameObject.SetActive(true);
            wordText.text = currentOption.text;
        }
        else
            PlayInstruction(tryAgainClip, tryAgainText);

        // Busy stays set until the feedback clip ends, which blocks OnPressEval during the
        // feedback.
        yield return new WaitForSeconds(audioSource.clip.length);
        busy = false;
        evalButton.interactable = true;
    }

    IEnumerator WinCR(int accent)
    {
        busy = true;
        checkmark.SetActive(true);
        audioSource.clip = currentWordClip;
        audioSource.Play();
        yield return new WaitForSeconds(audioSource.clip.length);

        // The right sound and event follow only after the word's own clip has played.
        soundRight.Play();
        onRightOption(currentOption.optionData);

        yield return new WaitForSeconds(1f);

        // The accent value chooses the feedback line, so a word with one accent slip still counts
        // as right but gets a spoken remark.
        if (accent == 1)
        {
            PlayInstruction(extraAccentClip, extraAccentText);
        }
        else if (accent == -1)
        {
            PlayInstruction(missingAccentClip, missingAccentText);
        }
        else
            PlayInstruction(congratulationClip, congratulationText);

        yield return new WaitForSeconds(audioSource.clip.length);

        busy = false;
        // Each correct word counts down optionsLeft; with an optionCount of 3, the third win calls
        // onFinish.
        optionsLeft--;
        if (optionsLeft == 0)
        {
            onFinish();
        }
        else
            StartCoroutine(NewGame());
    }

    public override void Init()
    {
        // Loads every feedback clip once before the first word; NewGame and the feedback
        // coroutines rely on them.
        optionsLeft = optionCount;
        missingAccentClip = GetAudioClip(missingAccentAudioId);
        extraAccentClip = GetAudioClip(extraAccentAudioId);
        congratulationClip = GetAudioClip(congratulationAudioId);
        tryTogetherClip = GetAudioClip(tryTogetherAudioId);
        tryAgainClip = GetAudioClip(tryAgainAudioId);
        StartCoroutine(NewGame());
    }
}
