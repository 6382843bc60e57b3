/*
 * Serializable question data for a paragraph challenge: a paragraph with its image and audio, plus
 * word options that each carry display text and an audio id.
 */
using UnityEngine;

[System.Serializable]
public class ParagraphWordQuestion
{
    [System.Serializable]
    public class Option
    {
        [ExperienceAudio]
        public string audioId;
        public string text;
    }

    public Option[] options;
    [ExperienceSprite]
    public string imageId;
    public string achievementCard;
    public string optionId;
    [ExperienceAudio]
    public string audioId;

    [TextArea]
    public string paragraphText;

}

[System.Serializable]
public class ParagraphWordSelectionBank : ChallengeOptionBank<ParagraphWordQuestion>
{
}
