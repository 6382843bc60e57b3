/*
 * Runs a listen-and-record challenge for optionCount rounds. Init disables the recorder and starts
 * StartInstruction, which plays the instruction and then calls NewGame. NewGame shows a new
 * option's image and text and starts PlayText. PlayText plays the sample, then the companion
 * message and after-sample clip, and only then enables recording with a hand hint on the record
 * button. Each continue press reports the round as right and either starts the next round or calls
 * onFinish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class SoundPlaybackDynamic : ChallengeDynamic
{
    public SoundRecorder soundRecorder;

    public SoundPlaybackOptionsBank[] optionsBanks;
    public Image image;
    public Text text;
    public int optionCount = 3; // cantidad de opciones de este challenge

    public AudioClip openingClip;
    public string afterSampleAudioId = "playback_after_sample";
    public string afterSampleText =
        "¡Es tu turno! dale al botón del micrófono para grabar tu trabalenguas y escucharte luego.";
    AudioClip   afterSampleClip;
    AudioClip   optionClip;
    PlaybackData currentOption;

    int         optionsLeft;

    public GameObject lightScene;

    public void OnContinueButtonPress()
    {
        // With optionCount 3, the presses leave 2, 1 and 0, so the first two presses start new
        // rounds and the third finishes.
        optionsLeft--;
        if(lightScene != null)
            lightScene.SetActive(false);

        onRightOption.Invoke(currentOption.optionData);
        if (optionsLeft == 0)
        {
            onFinish();
        }
        else
        {
            NewGame();
        }
    }

    public override int GetTotalOptions()
    {
        return optionCount;
    }

    public override void Init()
    {
        afterSampleClip = GetAudioClip(this.afterSampleAudioId);

        soundRecorder.SetDisabled(true);

        StartCoroutine(StartInstruction());
        // Setting this after StartCoroutine still comes before NewGame, because the coroutine
        // yields on the instruction wait before reaching it.
        optionsLeft = optionCount;
    }

    public IEnumerator StartInstruction()
    {
        if (lightScene != null)
            lightScene.SetActive(true);

        PlayInstruction();
        yield return new WaitForSeconds(audioSource.clip.length);
        NewGame();
    }
    public IEnumerator PlayText()
    {
        soundRecorder.SetDisabled(true);
        audioSource.clip = optionClip;
        audioSource.Play();
        // The extra second leaves a pause after the sample before the follow-up prompt.
        yield return new WaitForSeconds(audioSource.clip.length + 1);

     


        UIViewsController.instance.companionMsg.SetLinesByLeght(afterSampleText);
        UIViewsController.instance.companionMsg.ShowMessage(0, false);

        audioSource.clip = afterSampleClip;
        audioSource.Play();
        yield return new WaitForSeconds(audioSource.clip.length);

        soundRecorder.SetDisabled(false);

        UIViewsController.instance.ShowHandHint(
            soundRecorder.buttonRecord.transform,
            soundRecorder.buttonRecord.transform,
            2, 25, false, UIViewsController.HHMode.CLICK);
    }

    public void NewGame()
    {
        soundRecorder.ResetV();

        soundRecorder.SetDisabled(true);

        var o = optionsBanks.GetOption();

        image.sprite = GetSprite(o.imageId);
        text.text = o.text;

        optionClip = GetAudioClip(o.audioId);

        currentOption = o;

        StartCoroutine(PlayText());

    }

}
