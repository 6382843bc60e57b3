/*
 * Opens the questions for its lost pet on the first click, ignoring clicks while a question is
 * shown, when too far away or when time has run out.
 */
using UnityEngine;

public class VIS_NAT_Home_Adopt_Pet : MonoBehaviour
{
    public Challenge_VIS_NAT_Home_Adopt_1.LostPet lostPet;

    private bool initiated;

    public void OnMouseDown()
    {
        if (Challenge_VIS_NAT_Home_Adopt_1.instance.inQuestion)
            return;

        if (Challenge_VIS_NAT_Home_Adopt_1.instance.IsTooFarFromPet(transform))
            return;

        if (Challenge_VIS_NAT_Home_Adopt_1.instance.timeRemaining <= 0)
            return;

        // Blocked clicks leave it unset, so a later valid click can still open the questions.
        if (!initiated)
        {
            initiated = true;
            Challenge_VIS_NAT_Home_Adopt_1.instance.ShowQuestions(lostPet);
        }
    }
}
