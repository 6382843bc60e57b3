/*
 * Computes achievement percentages for composed cards as the average of the percentages of the
 * cards they list. ProcessComposedAchievementPercentage walks every card in
 * ChallengeController.instance.cardsComposed and resolves each listed id by its first letter
 * against the composed list or the unique list. It sums their achievementPercentage and divides by
 * the number of ids that count. GetACPercentage reruns the whole pass before returning one card's
 * value.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
public class ACComposed : AchievementCard
{
    /// <summary>
    /// Ids of the cards this card is built from; the first character chooses the lookup list, 'C'
    /// for composed cards and 'U' for unique cards. Only the string constructor creates the list.
    /// </summary>
    [System.NonSerialized]
    public List<string> cardsId;

    public ACComposed(string id)
    {
        this.id = id;
        cardsId = new List<string>();
    }
    public ACComposed()
    {
        this.id = "";
    }
    
    /// <summary>
    /// Example: ids U1 (considered, 0.5), U2 (not considered) and C3 (currently 0.8) give (0.5 +
    /// 0.8) / (3 − 1) = 0.65.
    /// </summary>
    public static void ProcessComposedAchievementPercentage()
    {
        int cardsComposedCount = ChallengeController.instance.cardsComposed.Count;
        int cardsUniqueCount = ChallengeController.instance.cardsUnique.Count;
        for (int i = 0; i < cardsComposedCount; i++)
        {
            ACComposed ca = ChallengeController.instance.cardsComposed[i];
            int val = ca.cardsId.Count;
            Debug.Log("<challenge><ac> = PCAP - Card Composed ID " + ca.id);
            float cumulusAP = 0;
            int notAdded = 0;
            for (int j = 0; j < val; j ++)
            {
                if (ca.cardsId[j][0].Equals('C'))
                {
                    for (int k = 0; k < cardsComposedCount; k++)
                    {
                        // Every matching composed entry is added, not just the first, and its
                        // stored value is read. Entries earlier in the list were already
                        // recomputed in this pass; later ones still hold their previous value.
                        if (ca.cardsId[j].Equals(ChallengeController.instance.cardsComposed[k].id,System.StringComparison.Ordinal))
                        {
                            cumulusAP += ChallengeController.instance.cardsComposed[k].achievementPercentage;
                            Debug.LogWarning("+" + ChallengeController.instance.cardsComposed[k].achievementPercentage + "    " + ca.cardsId[j] + " count: " + val);
                        }
                    }
                }else if (ca.cardsId[j][0].Equals('U'))
                {
                    for (int k = 0; k < cardsUniqueCount; k++)
                    {
                        if(ca.cardsId[j].Equals(ChallengeController.instance.cardsUnique[k].id, System.StringComparison.Ordinal))
                        {
                            // A unique card counts only with questionConsidered 1; otherwise it is
                            // left out of both the sum and the divisor.
                            if(ChallengeController.instance.cardsUnique[k].questionConsidered == 1)
                            {
                                cumulusAP += ChallengeController.instance.cardsUnique[k].achievementPercentage;
                                if(ChallengeController.instance.cardsUnique[k].achievementPercentage > 0)Debug.LogWarning("<challenge><ac><check> +" + ChallengeController.instance.cardsUnique[k].achievementPercentage + " " + ChallengeController.instance.cardsUnique[k].id);
                            }
                            else
                            {
                                Debug.LogWarning("<challenge><ac> - NOT CONSIDER " + ChallengeController.instance.cardsUnique[k].id);
                                notAdded++;
                            }
                            break;
                        }
                    }
                }
                else
                {
                    Debug.LogError("<challenge><ac> - Problem with id of card is not U or C, review id definition.");
                }
            }

            // Ids with no match, or with another first letter, add nothing to the sum but stay in
            // the divisor. If every id is a non-considered unique card the divisor is 0, and float
            // division gives NaN or infinity rather than throwing.
            int countFinal = val - notAdded;
            ca.achievementPercentage = cumulusAP / countFinal;
            Debug.LogWarning("<challenge><ac><check> - AP for " + ca.id + " Sum: " + cumulusAP + " finalCount: " + countFinal + " aP: " + ca.achievementPercentage);
        }
    }
    /// <summary>
    /// Recomputes all composed cards, then returns this card's fresh value.
    /// </summary>
    public float GetACPercentage()
    {
        ProcessComposedAchievementPercentage();
        return achievementPercentage;
    }
}

[System.Serializable]
public class AchievementCard
{
    public string id;


    /// <summary>
    /// Kept out of serialization, so it is only computed at runtime.
    /// </summary>
    [System.NonSerialized]
    public float achievementPercentage;
}
