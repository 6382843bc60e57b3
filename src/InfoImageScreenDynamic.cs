/*
 * Shows one image and plays its narration steps in order, waiting each clip's length, then calls
 * onFinish; it reports no options to count.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class InfoImageScreenDynamic : ChallengeDynamic
{
    [System.Serializable]
    public class IStep
    {
        public string audioId, text;
    }

    public string imageId;
    public IStep[] steps;

    public Image image;

    public override int GetTotalOptions()
    {
        return 0;
    }

    public IEnumerator Play()
    {
        image.sprite = GetSprite(imageId);
        foreach(var s in steps)
        {
            // A step with empty text plays its clip directly; any other step goes through
            // PlayInstruction with its text.
            if (s.text == "")
            {
                audioSource.clip = GetAudioClip(s.audioId);
                audioSource.Play();
            }
            else
                PlayInstruction(GetAudioClip(s.audioId), s.text);
            // Waits for the length of whatever clip audioSource holds after the step starts.
            yield return new WaitForSeconds(audioSource.clip.length);
        }

        onFinish();
    }

    public override void Init()
    {
        StartCoroutine(Play());
    }
}
