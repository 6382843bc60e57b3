/*
 * Holds a word list with its OptionData, a bank type for it, and a helper that rewrites words.
 */
using UnityEngine;

[System.Serializable]
public class PlaybackRoadData
{
    public string[] words;
    public OptionData   optionData;

    /// <summary>
    /// Replacements are ordinal and case-sensitive; for example, "camión" becomes "cami_on" and
    /// "con" becomes "_con".
    /// </summary>
    public static string txw(string w)
    {
        return w
            .Replace("con", "_con")
            .Replace("á", "_a")
            .Replace("é", "_e")
            .Replace("í", "_i")
            .Replace("ó", "_o")
            .Replace("ú", "_u")
            .Replace("ñ", "_n")

            ;
    }
}

public class SoundPlaybackRoadOptionsBank : ChallengeOptionBank<PlaybackRoadData>
{
}
