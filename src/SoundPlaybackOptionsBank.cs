/*
 * Data for one playback round, with the OptionData it reports, and its bank type.
 */
using UnityEngine;


[System.Serializable]
public class PlaybackData
{
    public string imageId;
    public string audioId;
    public string text;
    public OptionData optionData;
}

public class SoundPlaybackOptionsBank : ChallengeOptionBank<PlaybackData>
{
}
