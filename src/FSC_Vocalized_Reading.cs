using UnityEngine;

/// <summary>
/// The vocalized reading of the FSC marker: the companion reads the text aloud, and the buttons
/// under this object play, pause and reset the reading (FSC_Vocalized_Reading_Button).
/// </summary>
public class FSC_Vocalized_Reading : Experience
{
    public Companion_In_Cube cic;
    /// <summary>
    /// The narration; when not set, the first sound of this object's SoundsHandler.
    /// </summary>
    public AudioClip reading;

    bool paused;

    void Start()
    {
        soundsHandler = GetComponent<SoundsHandler>();
        if (reading == null && soundsHandler != null)
            reading = soundsHandler.GetSound(0);
    }

    /// <summary>
    /// Resumes a paused reading where it stopped; otherwise reads from the start.
    /// </summary>
    public void PlayAudio()
    {
        AudioSource source = cic.speakCompanion.audioToSpeak;
        if (paused && source.clip == reading)
            source.Play();
        else
            cic.speakCompanion.PlayVoiceSeq(new VoiceSeq(reading), false);
        paused = false;
    }

    public void PauseAudio()
    {
        cic.speakCompanion.audioToSpeak.Pause();
        paused = true;
    }

    /// <summary>
    /// Stops the reading; the next PlayAudio reads from the start.
    /// </summary>
    public void ResetAudio()
    {
        cic.speakCompanion.StopVoiceSeq();
        paused = false;
    }
}
