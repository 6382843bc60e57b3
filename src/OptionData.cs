using System;

/// <summary>
/// The option a challenge dynamic reports as right or wrong: the achievement card it counts for and the option's id.
/// </summary>
[Serializable]
public class OptionData
{
    public string achievementCardId;
    public string optionId;

    public OptionData(string achievementCardId, string optionId)
    {
        this.achievementCardId = achievementCardId;
        this.optionId = optionId;
    }
}
