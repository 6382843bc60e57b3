using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds what the audio hint button says after a wrong card: the teacher's letter sound followed
/// by the name of the pictured experience, or only the name. PlayAudioHint (the button's click)
/// says it.
/// </summary>
public class AudioClipByLetter : MonoBehaviour
{
    public AudioSource audioSource;

    private List<AudioClip> clips = new List<AudioClip>();
    private VFS soundsVfs;

    /// <summary>
    /// Letter sound, then the experience name, e.g. ('a', "apple").
    /// </summary>
    public void SetExperienceLetterToReproduce(char letter, string experienceName)
    {
        clips.Clear();
        AddClip(letter.ToString().ToLower());
        AddClip(experienceName);
    }

    /// <summary>
    /// Only the experience name.
    /// </summary>
    public void SetAudioHintByExperience(string experienceName)
    {
        clips.Clear();
        AddClip(experienceName);
    }

    public void PlayAudioHint()
    {
        StopAllCoroutines();
        StartCoroutine(PlayClips());
    }

    IEnumerator PlayClips()
    {
        foreach (AudioClip clip in clips.ToArray())
        {
            audioSource.clip = clip;
            audioSource.Play();
            yield return new WaitForSeconds(clip.length);
        }
    }

    void AddClip(string clipName)
    {
        if (soundsVfs == null)
        {
            string lang = DataController.lang.ToString().ToUpper();
            soundsVfs = new VFS();
            if (ABManager.GetInstance() != null)
            {
                soundsVfs.useAB = true;
                soundsVfs.AddLocation("/" + lang + "/");
            }
            else
            {
                soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Letters/" + lang + "/");
                soundsVfs.AddLocation("AssetBundle/Objects Names/" + lang + "/");
            }
        }
        AudioClip clip = soundsVfs.Get<AudioClip>(clipName, true);
        if (clip != null)
            clips.Add(clip);
    }
}
