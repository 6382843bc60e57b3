/*
 * Drives a record-then-listen widget using the microphone and five buttons. Recording starts the
 * default microphone into a clip recordLimit seconds long and stores the start time. Stopping ends
 * the microphone, keeps the elapsed seconds, enables play and continue, and with autoPlay starts
 * playback at once. Playback shows the stop button and locks record and continue until Update sees
 * it end or the user stops it. SetDisabled and ResetV let an owning challenge lock the widget
 * between rounds.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SoundRecorder : MonoBehaviour
{
    public Button   buttonPlay;
    public Button   buttonRecord;
    public Button   buttonStopRecord;
    public Button   buttonStop;
    public Button   buttonContinue;
    public bool     autoPlay = true;
    public int      recordLimit = 10;

    System.DateTime startTime;

    AudioClip   clip;
    public AudioSource   audioSource;
    bool        playing;
    float       recordedTime = 0f;

    bool recording = false;
    bool disabled = false;

    internal Action onRecordStart;
    internal Action onPlayStart;
    internal Action onRecordStop;
    internal Action onPlayStop;

    public void OnPressRecord()
    {
        recording = true;
        startTime = DateTime.UtcNow;
        // A null device means the default microphone; the clip does not loop, lasts recordLimit
        // seconds and records at 22050 Hz.
        clip = Microphone.Start(null, false, recordLimit, 22050);

        audioSource.Stop();
        buttonPlay.interactable = false;
        buttonStopRecord.gameObject.SetActive(true);
        buttonContinue.interactable = false;
        onRecordStart?.Invoke();
    }

    public void ResetV()
    {
        playing = false;
        audioSource.Stop();
        buttonStop.gameObject.SetActive(false);
        clip = null;
        buttonPlay.interactable = false;
        buttonContinue.interactable = false;
        buttonRecord.interactable = false;
    }

    public void OnPressStopRecord()
    {
        StopRecord();

        onRecordStop?.Invoke();

        if (autoPlay)
        {
            OnPressPlay();
        }
    }

    public void StopRecord()
    {
        recording = false;
        TimeSpan span = (DateTime.UtcNow - startTime);
        // The clip always spans recordLimit seconds, so this elapsed time is what bounds playback
        // later in Update.
        recordedTime = (float)span.TotalSeconds;

        Microphone.End(null);
        buttonStopRecord.gameObject.SetActive(false);
        buttonPlay.interactable = true;
        buttonContinue.interactable = true;
    }

    public void OnPressStop()
    {
        playing = false;
        audioSource.Stop();
        buttonRecord.interactable = true;
        buttonStop.gameObject.SetActive(false);
        buttonContinue.interactable = true;
        onPlayStop?.Invoke();
    }

    internal void SetDisabled(bool v)
    {
        disabled = v;
        buttonRecord.interactable = !v;
        // Continue is turned off either way; it comes back only when a recording is stopped or its
        // playback ends or is stopped.
        buttonContinue.interactable = false;
    }

    public void OnPressPlay()
    {
        playing = true;
        audioSource.clip = clip;
        audioSource.Play();

        buttonRecord.interactable = false;
        buttonStop.gameObject.SetActive(true);
        buttonContinue.interactable = false;

        onPlayStart?.Invoke();
    }


    private void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        if (playing)
        {
            // For example, recordLimit 10 and a 4.2-second recording give recordedTime 4.2, so
            // playback is cut at 4.2 s rather than running through the 10 s clip.
            if (!audioSource.isPlaying || audioSource.time >= recordedTime)
            {
                playing = false;
                buttonRecord.interactable = true;
                buttonStop.gameObject.SetActive(false);
                buttonContinue.interactable = true;
            }
        }

        if (recording)
        {
            if ((DateTime.UtcNow - startTime).Seconds >= recordLimit)
            {
                OnPressStopRecord();
            }
        }
        
    }
}
