/*
 * Records a chosen answer on the achievement card through ChallengeController.SetOptionInCard. The
 * entry name and outcome depend on the challenge being played and on the option's nameOption. In
 * the emotions challenge the outcome is fixed for each listed name. Six names record true. The
 * other six flag the question through questionDataNotConsider, record false for themselves, and
 * also record false for the option or options in their group that record true. In the magic-words
 * challenge every listed name records its own optionCorrect value. Any other challenge or name
 * records nothing.
 */
using UnityEngine;

public class OptionInfo : MonoBehaviour
{
    [Header("DONT CHANGE")]
    public bool optionCorrect = false;
    public string nameOption;
    public string idAchievementCard;
    public int level = 0;

    /// <summary>
    /// Reads only the argument's fields and never its own, so it can be called on any instance and
    /// passed the selected option.
    /// </summary>
    public void ProcessOption (OptionInfo opt)
	{
        Debug.Log("<challenge> - ProcessOption() " + opt.nameOption + " AC: " + opt.idAchievementCard + " Challenge: " + ChallengeController.instance.challengePlayed);
        // nc first holds the challenge name and is then reused for the option name inside each
        // branch.
        string nc = ChallengeController.instance.challengePlayed;
        switch (nc)
        {
            case "INTRA_LIN_1_Emotions":
                nc = opt.nameOption;
                switch (nc)
                {
                    // Positive answers write a single true entry.
                    case "Happy":
						ChallengeController.instance.SetOptionInCard(opt.nameOption, true, opt.idAchievementCard);
						break;
					case "Sad":
						// Picking "Sad" writes two false entries, one for "Sad" and one for
						// "Happy", after the question has been flagged.
						ChallengeController.instance.questionDataNotConsider = true;
						ChallengeController.instance.SetOptionInCard(opt.nameOption, false, opt.idAchievementCard);
						ChallengeController.instance.SetOptionInCard("Happy", false, opt.idAchievementCard);
						break;
					case "Upset":
						ChallengeController.instance.questionDataNotConsider = true;
						ChallengeController.instance.SetOptionInCard(opt.nameOption, false, opt.idAchievementCard);
						ChallengeController.instance.SetOptionInCard("Happy", false, opt.idAchievementCard);
						break;
					case "Talk to my parents":
						ChallengeController.instance.SetOptionInCard(opt.nameOption, true, opt.idAchievementCard);
						break;
					case "Practice gives me security":
						ChallengeController.instance.SetOptionInCard(opt.nameOption, true, opt.idAchievementCard);
						break;
					// Picking this writes three false entries: itself, "Talk to my parents" and
					// "Practice gives me security". These last two are the true-scoring answers of
					// this group.
					case "I did not know what to do":
						ChallengeController.instance.questionDataNotConsider = true;
						ChallengeController.instance.SetOptionInCard(opt.nameOption, false, opt.idAchievementCard);
						ChallengeController.instance.SetOptionInCard("Talk to my parents", false, opt.idAchievementCard);
						ChallengeController.instance.SetOptionInCard("Practice gives me security", false, opt.idAchievementCard);
						break;
					case "I call my parents":
						ChallengeController.instance.SetOptionInCard(opt.nameOption, true, opt.idAchievementCard);
						break;
					case "I try to cross alone":
						ChallengeController.instance.questionDataNotConsider = true;
						ChallengeController.instance.SetOptionInCard(opt.nameOption, false, opt.idAchievementCard);
						ChallengeController.instance.SetOptionInCard("I call my parents", false, opt.idAchievementCard);
						break;
					case "I do not cross if my parents are not there":
						ChallengeController.instance.questionDataNotConsider = true;
						ChallengeController.instance.SetOptionInCard(opt.nameOption, false, opt.idAchievementCard);
						ChallengeController.instance.SetOptionInCard("I call my parents", false, opt.idAchievementCard);
						break;
					case "I asked my parents for help":
						ChallengeController.instance.SetOptionInCard(opt.nameOption, true, opt.idAchievementCard);
						break;
					case "I shared with the other children":
						ChallengeController.instance.SetOptionInCard(opt.nameOption, true, opt.idAchievementCard);
						break;
					// This clears both true answers of its group along with itself.
					case "I did not share":
						ChallengeController.instance.questionDataNotConsider = true;
						ChallengeController.instance.SetOptionInCard(opt.nameOption, false, opt.idAchievementCard);
						ChallengeController.instance.SetOptionInCard("I asked my parents for help", false, opt.idAchievementCard);
						ChallengeController.instance.SetOptionInCard("I shared with the other children", false, opt.idAchievementCard);
						break;
				}
				break;
			case "INTER_LIN_1_Magic_Words":
				nc = opt.nameOption;
				switch (nc)
				{
					case "Sorry":
						// Every magic-words case passes optionCorrect, so whether an answer is
						// right comes from each option's own setting and not from its name.
						ChallengeController.instance.SetOptionInCard(opt.nameOption, opt.optionCorrect, opt.idAchievementCard);
						break;
					case "Help me":
						ChallengeController.instance.SetOptionInCard(opt.nameOption, opt.optionCorrect, opt.idAchievementCard);
						break;
					case "Please":
						ChallengeController.instance.SetOptionInCard(opt.nameOption, opt.optionCorrect, opt.idAchievementCard);
						break;
					case "Good morning":
						ChallengeController.instance.SetOptionInCard(opt.nameOption, opt.optionCorrect, opt.idAchievementCard);
						break;
					case "Good night":
						ChallengeController.instance.SetOptionInCard(opt.nameOption, opt.optionCorrect, opt.idAchievementCard);
						break;
					case "Let's share":
						ChallengeController.instance.SetOptionInCard(opt.nameOption, opt.optionCorrect, opt.idAchievementCard);
						break;
					case "Excuse me":
						ChallengeController.instance.SetOptionInCard(opt.nameOption, opt.optionCorrect, opt.idAchievementCard);
						break;
				}
				break;
        }
    }

}
