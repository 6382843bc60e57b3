/*
 * Runs optionCount rounds in which a car drives along a road of words. Init creates the road and
 * starts the instruction, after which each NewGame picks an option, builds the road and plays a
 * sample drive that voices each word as the car reaches it. The recorder is then enabled, and its
 * callbacks are wired so that recording or playing back drives the car again. The Continue button
 * counts the round as right and either starts the next round or finishes.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

namespace SoundPlayback
{
    public class SoundPlaybackRoadDynamic : ChallengeDynamic
    {
        public int optionCount = 3;
        public SoundRecorder soundRecorder;
        public SoundPlaybackRoadOptionsBank[] optionsBanks;
        public string afterSampleAudioId = "playback_after_sample";
        public string afterSampleText = "¡Es tu turno! dale al botón del micrófono para grabar tu trabalenguas y escucharte luego.";
        AudioClip afterSampleClip;
        AudioClip[] optionClips;

        PlaybackRoadData currentOption;

        public AudioSource goalSound;

        public void OnContinueButtonPress()
        {
            // optionsLeft starts at optionCount, so with the default 3 the first two presses start
            // new rounds and the third calls onFinish.
            optionsLeft--;
            if (lightScene != null)
            {
                lightScene.SetActive(false);
            }
            onRightOption(currentOption.optionData);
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

        WordRoad road;
        int optionsLeft;
        public override void Cleanup()
        {
            base.Cleanup();
            Destroy(road.gameObject);
        }

        public override void Init()
        {
            road = Instantiate(GetModel("WordRoad")).GetComponent<WordRoad>();
            afterSampleClip = GetAudioClip(afterSampleAudioId);
            soundRecorder.SetDisabled(true);
            // StartInstruction runs synchronously only up to its first yield, and NewGame follows
            // after the instruction clip's length, so setting optionsLeft after this call is still
            // in time.
            StartCoroutine(StartInstruction());
            optionsLeft = optionCount;
        }

        public GameObject lightScene;

        public IEnumerator StartInstruction()
        {
            if (lightScene != null)
            {
                lightScene.SetActive(true);
            }
            PlayInstruction();
            yield return new WaitForSeconds(audioSource.clip.length);
            NewGame();
        }

        public IEnumerator PlayText()
        {
            soundRecorder.SetDisabled(true);
            // Yielding the road's Coroutine waits for the whole sample drive, and the callback
            // plays clip i as the car reaches word i.
            yield return road.StartPlay(i =>
            {
                audioSource.clip = optionClips[i];
                audioSource.Play();
            });
            UIViewsController.instance.companionMsg.SetLinesByLeght(afterSampleText);
            UIViewsController.instance.companionMsg.ShowMessage(0, false);

            audioSource.clip = afterSampleClip;
            audioSource.Play();
            yield return new WaitForSeconds(audioSource.clip.length);

            soundRecorder.SetDisabled(false);
            UIViewsController.instance.ShowHandHint(soundRecorder.buttonRecord.transform, soundRecorder.buttonRecord.transform, 2, 25);
            // Assigned with = rather than +=, so each round replaces the previous handlers instead
            // of stacking them.
            soundRecorder.onRecordStart = () =>
            {
                road.StartPlay(null,
                //Compleated word
                () =>
                {
                    soundRecorder.OnPressStopRecord();
                },
                //goal
                () =>
                {
                    goalSound.Play();
                });

            };
            soundRecorder.onPlayStart = () =>
            {
                road.StartPlay(null,
                () =>
                {
                    soundRecorder.StopRecord();
                });

            };
            // Both stop events share one handler that halts the car and returns it to the start.
            soundRecorder.onPlayStop = soundRecorder.onRecordStop = () => road.StopPlay();
        }

        public void NewGame()
        {
            soundRecorder.ResetV();
            soundRecorder.SetDisabled(true);
            var op = optionsBanks.GetOption();
            road.Build(op.words);
            // One clip per word, in the same order as op.words, so the index the road passes to
            // PlayText's callback picks the matching clip.
            optionClips = op.words.Select(w => GetAudioClip(PlaybackRoadData.txw(w))).ToArray();
            currentOption = op;
            StartCoroutine(PlayText());
        }
    }
}
