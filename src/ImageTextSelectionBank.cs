/*
 * Serializable data for an image question whose answer choices are text options, each with its own
 * audio id, plus the bank type that holds such questions.
 */
using UnityEngine;

[System.Serializable]
public class TextOption
{
    public string audioId; 
    public string text; 
}

[System.Serializable]
public class ImageTextQuestion
{
    [ExperienceSprite]
    public string spriteId; 
    public TextOption[] options; 
    public string achievementCard; 
    public string optionId;
    [ExperienceAudio]
    public string audioId; 
    public string text;
}

[System.Serializable]
public class ImageTextSelectionBank : ChallengeOptionBank<ImageTextQuestion>
{   
}
