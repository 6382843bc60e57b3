/*
 * A click on this object fills a new ActivityInfo for one challenge activity and passes it to the
 * hub's OpenActivity. The activity has English and Spanish as its only languages, challenge,
 * tutorial and trial flags set, no category and an empty book list, and its slug is logged first.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;

public class Energy_Sources_Button_Activity : MonoBehaviour
{
    public TextMeshPro text;
    public void OnMouseDown()
    {
        ActivityInfo activityInfo = new ActivityInfo();
        activityInfo.slugActivity = "NAT_VIS_Sources_Energy_1";
        activityInfo.imgActivity = "ui_logo_nat_vis_sources_energy_1";
        activityInfo.slugIntelligence = "NAT";
        activityInfo.languages = new List<DataController.LANGUAGE>();
        activityInfo.languages.Add(DataController.LANGUAGE.EN);
        activityInfo.languages.Add(DataController.LANGUAGE.ES);
        activityInfo.typeActivity = TYPE_ACTIVITY.CHALLENGE;
        activityInfo.categoryActivity = CATEGORY_ACTIVITY.NULL;
        activityInfo.haveChallenge = true;
        activityInfo.haveTutorial = true;
        activityInfo.inTrial = true;
        activityInfo.books = new List<BOOK_CX>();

        Debug.Log("<challenge><hub><afla> - OpenActivity() " + activityInfo.slugActivity);
        // Needs WelveLorInfo.instance to be set before any click.
        WelveLorInfo.instance.HubAccessActivities.OpenActivity(activityInfo, false);
    }
}
