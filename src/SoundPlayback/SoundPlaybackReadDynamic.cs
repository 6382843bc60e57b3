/*
 * Runs a single read-aloud challenge: Init picks one option from the banks, shows its text, loads
 * its example clip and plays the instruction. The learner then records with the microphone, hears
 * the result and either accepts it or retries. PressRecord toggles between starting and stopping
 * the recording and switches from the record view to the playback view on stop. OnPressOk reports
 * the option as right, congratulates and finishes after two seconds, and the exiting flag stops a
 * second OK or a retry from acting once finishing has begun.
 */
using UnityEngine;
using System.Collections;
using TMPro;

namespace SoundPlayback
{
    public class SoundPlaybackReadDynamic : ChallengeDynamic
    {
        public TMP_Text text;
        AudioClip exampleClip;
        public GameObject recordIcon, stopIcon;

        AudioClip afterRecordClip;
        AudioClip doneWellClip;
        AudioClip retryClip;

        public const string afterRecordClipId = "SPRD_After_Record";
        public const string doneWellClipId = "SPRD_Done_Well";
        public const string retryClipId = "SPRD_Retryss";

        public const string afterRecordText = "Escucha cómo lo hiciste.";
        public const string doneWellText = "¡Lo hiciste muy bien!";
        public const string retryText = "¡Perfecto! Vamos a grabar otra vez.";

        bool recording = false;
        bool exiting;
        public GameObject recordView, playbackView;
        public int recordLimit = 10;

        public SoundPlaybackOptionsBank[] optionsBanks;

        public override void Init()
        {
            recordView.SetActive(true);
            playbackView.SetActive(false);
            recordIcon.SetActive(true);
            stopIcon.SetActive(false);

            var option = optionsBanks.GetOption();
            // Kept so SuccessCR can report this option's optionData when the learner accepts.
            currentOption = option;
            text.text = option.text;
            exampleClip = GetAudioClip(option.audioId);
            PlayInstruction();

            afterRecordClip = GetAudioClip(afterRecordClipId);
            doneWellClip = GetAudioClip(doneWellClipId);
            retryClip = GetAudioClip(retryClipId);
        }

        public override int GetTotalOptions()
        {
            // Always one option, matching the single onRightOption call in SuccessCR.
            return 1;
        }

        AudioClip clip;
        PlaybackData currentOption;
        public void PlayRecording()
        {
            audioSource.clip = clip;
            audioSource.Play();
        }

        public void PlayExample()
        {
            audioSource.clip = exampleClip;
            audioSource.Play();
        }

        public void PressRecord()
        {
            if (recording)
            {
                recording = false;
                Microphone.End(null);

                recordView.SetActive(false);
                playbackView.SetActive(true);
                recordIcon.SetActive(true);
                stopIcon.SetActive(false);
                PlayInstruction(afterRecordClip, afterRecordText);

                return;
            }

            recording = true;
            // Null selects the default microphone, and loop is false, so capture stops by itself
            // once recordLimit seconds (10 by default) at 22050 Hz are filled; recording still
            // stays true until the next press takes the stop branch.
            clip = Microphone.Start(null, false, recordLimit, 22050);
            recordIcon.SetActive(false);
            stopIcon.SetActive(true);
        }

        IEnumerator SuccessCR()
        {
            onRightOption(currentOption.optionData);
            PlayCongrat();
            yield return new WaitForSeconds(2);
            onFinish();
        }

        public void OnPressOk()
        {
            if (exiting)
            {
                return;
            }

            exiting = true;
            StartCoroutine(SuccessCR());
        }

        public void OnPressRetry()
        {
            if (exiting)
            {
                return;
            }

            // Goes back to the record view without touching recording, which the stop branch
            // already cleared; the old clip stays until the next Microphone.Start replaces it.
            recordView.SetActive(true);
            playbackView.SetActive(false);
            PlayInstruction(retryClip, retryText);
        }
    }
}
