using System;
using UnityEngine;

/// <summary>
/// Class that store the data about the best times of every challenge.
/// </summary>
[System.Serializable]
public class ChallengeData
{
    public string name;

    public int bestTimeMinutes;

    public int bestTimeSeconds;

    public bool playedFirtsTime;

    public float progressChallenge;


    public ChallengeData(string nameChallenge)
    {
        name = nameChallenge;
    }

    /// <summary>
    /// Overwrites both fields without comparing, so the caller decides whether the new time beats
    /// the old one.
    /// </summary>
    public void SetNewRecord( int min, int sec)
    {
        bestTimeMinutes = min;
        bestTimeSeconds = sec;
    }

    /// <summary>
    /// Set the progress percentage of the challenge from the progress achieved in its general card.
    /// </summary>
    public void SetProgressChallengeByCards()
    {
        // Reset first so a missing general card leaves the progress at zero instead of a stale
        // value from an earlier call.
        progressChallenge = 0f;

        if(ChallengeController.instance.generalCard != null)
        {
            progressChallenge += ChallengeController.instance.generalCard.achievementPercentage;
            Debug.Log("<progress><ac> = SetProgressChallengeByCards() - progressChallenge: " + progressChallenge);
        }
        else
        {
            Debug.LogError("<progress><ac> - No General Card assigned, review controller.");
        }
    }
}
