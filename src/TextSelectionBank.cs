/*
 * Serializable text with the target words to find in it; each word carries its audio id, an
 * achievement option, and a clip and positions filled at runtime.
 */
using UnityEngine;

[System.Serializable]
public class TextSelectionOption
{
    [System.Serializable]
    public class Word
    {
        public string   text;
        [ExperienceAudio]
        public string   audioId;
        public string   acOption;
        internal AudioClip audioClip;
        internal int[] locations;
    }

    [TextArea]
    public string   text;
    public Word[]   words;
    [ExperienceAudio]
    public string   audioId;
}

public class TextSelectionBank : ChallengeOptionBank<TextSelectionOption>
{
}
