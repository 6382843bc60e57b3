/*
 * Per-level win counter for a challenge. Wins build up until they equal timesToWin; at that point
 * CheckIfWin sets finishLevel and clears wins. ReviewDoneChallenge compares this level's number
 * with the static levelsInChallenge to set ChallengeController's finishChallenge flag.
 */
using UnityEngine;

namespace NorriRex
{
    public class Level
    {

        public int numLevel;
        public int timesToWin;
        public int wins;
        public int loss;
        public bool finishLevel;
        /// <summary>
        /// Shared by every Level; it must equal the challenge's level count for ReviewDoneChallenge
        /// to detect the last level.
        /// </summary>
        public static int levelsInChallenge;

        public Level(int nl, int ttw)
        {
            this.numLevel = nl;
            this.timesToWin = ttw;
        }

        public void AddWinInLevel()
        {
            this.wins += 1;
        }
        public void ResetWinInLevel()
        {
            this.wins = 0;
        }
        /// <summary>
        /// Only an exact match triggers, so a wins value above timesToWin does not. finishLevel is
        /// never cleared here, so later calls keep returning true. Example: with timesToWin 3, the
        /// third win returns true and wins goes back to 0.
        /// </summary>
        public bool CheckIfWin()
        {
            Debug.Log("<challenge><level> wins: " + wins + " timesToWin: " + timesToWin);
            if (wins == timesToWin)
            {
                finishLevel = true;
                this.wins = 0;
                return finishLevel;
            }

            return finishLevel;
        }

        /// <summary>
        /// Sets the flag true only when this is the last level, for example numLevel 4 with
        /// levelsInChallenge 4; any other level sets it false.
        /// </summary>
        public void ReviewDoneChallenge()
        {
            Debug.Log("<challenge><completed><level> - ReviewDoneChallenge() " + levelsInChallenge + " == " + numLevel);
            if (levelsInChallenge == this.numLevel)
            {
                ChallengeController.instance.finishChallenge = true;
            }
            else
            {
                ChallengeController.instance.finishChallenge = false;
            }



        }
    }
}
