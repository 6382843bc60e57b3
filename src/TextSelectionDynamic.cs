/*
 * Runs a find-the-words challenge on a TMP text. GetTotalOptions draws the option once, caches
 * each word's positions and clip, and counts every occurrence as one target. Init shows the text,
 * hooks the selection callback and plays the instruction. OnTextSelect matches each finished
 * selection against the cached occurrences and marks hits until none remain, then plays the
 * congratulation before onFinish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.Analytics;
using System.Linq;

public class TextSelectionDynamic : ChallengeDynamic
{
    public TextSelectionBank[] banks;
    TextSelectionOption option;
    public TMP_Selector textSelector;

    public AudioSource  rightAudio;
    public AudioSource  wrongAudio;
    public int          selectionThreshold = 2;
    int                 wordsLeft;
    int                 mistakes;
    TextSelectionOption.Word    lastWord;

   
    public override int GetTotalOptions()
    {
        if (option == null)
        {
            option = banks.GetOption();
            foreach (var word in option.words)
            {
                word.locations = MathUtils.FindAllWords(option.text, word.text);
                word.audioClip = GetAudioClip(word.audioId);
            }
        }

        // For example, if "sol" occurs twice and "mar" once, the total is 3.
        return option.words.Sum((w) => w.locations.Length);
    }

    IEnumerator NextLv()
    {
        yield return PlayCongrat();
        onFinish?.Invoke();    
    }

    void OnTextSelect(int a, int b)
    {

        if (wordsLeft == 0)
            return;

        foreach (var word in option.words)
        {
            foreach (var l in word.locations)
            {
                // Each end of the selection may be off by up to selectionThreshold characters;
                // with threshold 2, "sol" at 10 (ending at 12) matches a selection from 9 to 13.
                if (Mathf.Abs(a - l) <= selectionThreshold && Mathf.Abs((l + word.text.Length - 1) - b) <= selectionThreshold)
                {
                    // Reselecting an occurrence that is already marked is ignored and does not
                    // count as a mistake.
                    if (textSelector.Marked(l))
                        return;

                    lastWord = word;

                    textSelector.MarkText(l, l + word.text.Length - 1);
                    rightAudio.Play();

                    audioSource.clip = word.audioClip;

                    audioSource.Play();

                    mistakes = 0;

                    onRightOption?.Invoke(new OptionData(word.acOption, word.audioId.ToLower()));

                    wordsLeft--;
                    if (wordsLeft == 0)
                    {
                        StartCoroutine(NextLv());
                    }

                    return;

                }
            }
        }

        mistakes++;
        // Only a hit resets mistakes, so from the third miss in a row onward, every miss
        // highlights all occurrences not yet marked.
        if (mistakes >= 3)
        {
            foreach (var word in option.words)
            {
                foreach (var l in word.locations)
                {
                    if (!textSelector.Marked(l))
                        textSelector.SetHL(l, l + word.text.Length - 1);
                }
            }
        }

        wrongAudio.Play();
        Debug.Log("<ac><challenge> Incorrect");
        // A wrong pick is reported against the last correctly found word, so nothing is reported
        // before the first hit.
        if (lastWord != null)
        {
            onWrongOption?.Invoke(new OptionData(lastWord.acOption, lastWord.audioId.ToLower()));
        }
    }

    public override void Init()
    {
        // option must already be chosen here; the first GetTotalOptions call sets it.
        textSelector.SetText(option.text);

        textSelector.onSelectionEnd = (a, b) => { OnTextSelect(a, b); };

        wordsLeft = GetTotalOptions();

        PlayInstruction();
    }
}
