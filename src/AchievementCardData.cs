/*
 * Holds card descriptors and the serializable containers for unique and composed achievement
 * cards, and computes a unique card's achievement percentage. CardHeader derives its type from the
 * id's first letter and can also carry participant headers or plain ids. ACUnique gets its
 * question total when constructed. When asked for its percentage, it picks a formula by that total
 * and rewrites the inherited achievementPercentage from its question list.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardHeader
{
    public string id;
    public string type;
    public List<CardHeader> participantCards;
    public List<string> onlyIdCards;

    public bool generalCard;

    /// <summary>
    /// Defaults to 1; only the constructor taking an int changes it.
    /// </summary>
    public int consider = 1;

    public CardHeader(string id)
    {
        this.id = id;
        // Type is the id's first character in upper case, so "q12" gives "Q"; an empty id throws
        // here.
        type = id[0].ToString().ToUpper();
    }

    public CardHeader(string id, List<CardHeader> pcs)
    {
        this.id = id;
        type = id[0].ToString().ToUpper();
        participantCards = pcs;
    }

    public CardHeader(string id, List<CardHeader> pcs, bool editAnswer)
    {
        this.id = id;
        type = id[0].ToString().ToUpper();
        participantCards = pcs;
        this.generalCard = editAnswer;
    }
    public CardHeader(string id, List<string> ids, bool editAnswer)
    {
        this.id = id;
        type = id[0].ToString().ToUpper();
        onlyIdCards = ids;
        this.generalCard = editAnswer;
    }

    public CardHeader(string id, int consider)
    {
        this.id = id;
        type = id[0].ToString().ToUpper();
        this.consider = consider;
    }


}

/*** CARD DATA CONTAINER ***/

[System.Serializable]
public class AchievementCardContainer
{
    public AchievementeCardTypes cards;
}

[System.Serializable]
public class AchievementeCardTypes
{
    public List<ACUnique> unique;
    public List<ACComposed> composed;
}

/*** UNIQUE TYPE AC ***/

[System.Serializable]
public class ACUnique : AchievementCard
{
    public int totalQuestionsCard;
    public int totalAchievementsCard;
    public List<QuestionData> questionsCard;

    public int questionConsidered = 1;

    public ACUnique(string id)
    {
        this.id = id;
        this.totalQuestionsCard = AchievementCardInfo.GetTotalQuestions(id);
    }

    public ACUnique(string id, int considered)
    {
        this.id = id;
        this.totalQuestionsCard = AchievementCardInfo.GetTotalQuestions(id);
        this.questionConsidered = considered;
    }


    public ACUnique()
    {
        // Leaves totalQuestionsCard at 0, so the percentage always takes the first branch of
        // ProcessUniqueAchievementPercentage.
        id = "";
    }

    public void ProcessUniqueAchievementPercentage()
    {
        // With at most one question, the percentage is the rte of the last considered question,
        // since the loop keeps going after a match. With no considered question or an empty list,
        // it is 0.
        if (totalQuestionsCard <= 1)
        {
            if (questionsCard.Count > 0)
            {
                bool found = false;
                for (int i = 0; i < questionsCard.Count; i++)
                {
                    if (questionsCard[i].questionConsidered == 1)
                    {
                        achievementPercentage = questionsCard[i].rte;
                        found = true;
                    }
                }
                if (!found)
                {
                    achievementPercentage = 0;
                }
            }
            else
            {
                achievementPercentage = 0;
            }

        }
        else if (totalQuestionsCard > 1 && totalQuestionsCard < 5)
        {
            // Reset so that repeated calls don't add onto the previous total.
            totalAchievementsCard = 0;

            float totalRate = 0;
            foreach (QuestionData q in questionsCard)
            {
                if (q.questionConsidered == 1)
                {
                    totalAchievementsCard += q.GetACH();
                    Debug.LogWarning("+" + q.rte + " rate from '" + q.questionPlayed + "'");
                    totalRate += q.rte;
                }
                else
                {
                    Debug.Log("= '" + q.questionPlayed + "' QD NOT CONSIDER");
                }
               
            }

            // Averages rates over every question of the card, so unconsidered ones count as 0: rte
            // 0.8 and 0.4 with a total of 3 gives 0.4.
            achievementPercentage =  totalRate / totalQuestionsCard;
        }
        else if (totalQuestionsCard >= 5)
        {
            totalAchievementsCard = 0;
            foreach (QuestionData q in questionsCard)
            {
                if (q.questionConsidered == 1)
                {
                    totalAchievementsCard = totalAchievementsCard + q.GetACH();
                    Debug.Log("<challenge><ac> +" + q.ach + " ach from '" +
                    q.questionPlayed + "' tA: " + totalAchievementsCard);
                  
                }
                else
                {
                    Debug.Log("<challenge><ac> = '" + q.questionPlayed + "' QD NOT CONSIDER");
                }


            }
            // The float cast avoids integer division: 4 achievements over 5 questions gives 0.8 *
            // 100 = 80, whereas 4 / 5 in ints would give 0.
            achievementPercentage = ((float)(totalAchievementsCard) / totalQuestionsCard) * 100;
        }
    }

    public float GetACPercentage()
    {
        // Recomputes on every call, so the value follows the current contents of questionsCard.
        ProcessUniqueAchievementPercentage();

        return achievementPercentage;
    }
}
