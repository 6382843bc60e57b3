/*
 * Clicking this collider sets the static fromStandFIL flag and opens one fixed Spanish challenge
 * activity through the hub, building its ActivityInfo directly in code.
 */
using UnityEngine;

public class Stand_FIL_2024_Button : MonoBehaviour
{
    /// <summary>
    /// Static, so it stays set after the click for any reader; nothing here clears it.
    /// </summary>
    public static bool fromStandFIL;

    
    public void OnMouseDown() {
        fromStandFIL = true;

        ActivityInfo ai = new ActivityInfo();
        ai.slugActivity = "LIN_VIS_Integration_Syllables_Space_1";
        ai.imgActivity = "ui_logo_sun";
        ai.slugIntelligence = "LIN";
        
        ai.languages = new System.Collections.Generic.List<DataController.LANGUAGE>();
        ai.languages.Add(DataController.LANGUAGE.ES);

        ai.typeActivity = TYPE_ACTIVITY.CHALLENGE;
        ai.categoryActivity = CATEGORY_ACTIVITY.NULL;
        ai.haveChallenge = true;
        ai.haveTutorial = true;
        ai.inTrial = true;
        
        ai.books = new System.Collections.Generic.List<BOOK_CX>();

        Debug.Log("<challenge><hub> - OpenActivity() " + ai.slugActivity);
        WelveLorInfo.instance.HubAccessActivities.OpenActivity(ai, false);
    }
}
