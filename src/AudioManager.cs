/*
 * Plays a localized clip chosen by index, either through a Speak component on the same object or
 * directly through its AudioSource, and can fire a per-entry UnityEvent once that clip has
 * finished. Each AudioArrayI18N entry finds its clip by matching a language code, or asks
 * ChallengeController for a random congratulation clip when useCongrat is set. PlayAudioWithDelay
 * waits the delay field in seconds before calling PlayAudio. The finish watcher polls the
 * AudioSource, so the event fires only after the requested clip is assigned to it, starts and then
 * stops.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class AudioManager : MonoBehaviour
{
    public AudioArrayI18N[] audioClips;
    private AudioSource _audioSource;
    private Speak _speakScr;
    public float delay;

    // Start is called before the first frame update
    void Start()
    {
        _audioSource = GetComponent<AudioSource>();
        _speakScr = GetComponent<Speak>();
    }

    public void PlayAudio(int index)
    {
        _audioSource.Stop();
        // Current playback is stopped first. The app language is upper-cased because getClip
        // compares with Equals, which is case-sensitive, so entries need upper-case lang_code
        // values to match.
        AudioClip clip = audioClips[index].getClip(WelveLorInfo.instance.LANGUAGE_APP.ToUpper());
        // When a Speak component exists it handles playback, receiving the clip wrapped in a
        // one-item VoiceSeq.
        if (_speakScr != null)
        {
            VoiceSeq seq = new VoiceSeq(clip);
            _speakScr.PlayVoiceSeq(seq, false);
        }
        else if (audioClips.Length > 0)
        {

            if (_audioSource != null)
            {
                _audioSource.clip = clip;
                if (_audioSource.clip != null)
                {
                    _audioSource.Play();
                }
                else
                {
                    Debug.LogError("<audio> - NULL _audioSource.clip");
                }
                
                
            }
        }
        else
        {
            Debug.Log("<audio> - audioClips.Length < 0" + audioClips.Length);
        }
        // GetPersistentEventCount counts only listeners set in the Inspector, so listeners added
        // from code with AddListener do not start the finish watcher.
        if (audioClips[index].getEvent().GetPersistentEventCount() > 0)
        {
            StartCoroutine(callEventOnClipFinish(audioClips[index].getEvent(), clip));
        }
    }
    public void PlayAudioWithDelay (int index)
    {
        StartCoroutine(PlayWithDelay(index));
    }

    System.Collections.IEnumerator PlayWithDelay (int index)
    {
        yield return new WaitForSeconds(delay);
        PlayAudio(index);
    }

    /// <summary>
    /// The three waits must run in this order. Without the isPlaying wait, the final !isPlaying
    /// check would pass at once, before playback has even begun.
    /// </summary>
    System.Collections.IEnumerator callEventOnClipFinish(UnityEvent _event, AudioClip _clip)
    {
        yield return new WaitUntil(() => _audioSource.clip == _clip);
        yield return new WaitUntil(() => _audioSource.isPlaying);
        yield return new WaitUntil(() => !_audioSource.isPlaying);
        _event.Invoke();
    }
}

[Serializable]
public struct AudioArrayI18N
{
    public AudioClipI18N[] languages;
    public UnityEvent onAudioClipFinish;
    public bool useCongrat;

    /// <summary>
    /// Returns the clip of the first entry whose lang_code equals lang exactly, or null when none
    /// match. With useCongrat set, the language list is ignored.
    /// </summary>
    public AudioClip getClip(String lang)
    {
        if (useCongrat) { 
            return ChallengeController.instance.GetAudioClipRandomCongratulation(false);
        }
        else
        {
            for (int i = 0; i < languages.Length; i++)
            {
                if (languages[i].lang_code.Equals(lang))
                {
                    return languages[i].clip;
                }
            }

            return null;
        }
        
    }

    public UnityEvent getEvent()
    {
        return onAudioClipFinish;
    }
}
