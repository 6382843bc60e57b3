/*
 * Shows the suggested activity: SetInfoMode fills the localized title and name and loads the icon
 * from Resources. Touching the module continues at once unless ChallengeLevelCompleted asks to
 * wait.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIContinueChallengeModule : MonoBehaviour
{
    public Image imgIcon;
    public Text textTitle;
    public Text textName;

    public UIContinueChallengeBar barModule;

    public void TouchModule() {
        if (!barModule.challengeLevelCompleted.needWaitToContinueChallenge) {
            barModule.challengeLevelCompleted.continueChallenge.GoToNextScene();
        }
    }

    public void SetInfoMode(string tt, ActivityInfo info) {
        textTitle.text = DataController.instance.GetTextUI(tt);
        textName.text = DataController.instance.GetTextUI(info.nameActivity);

        string pa = "Images/Logos Activities/";
        imgIcon.sprite = Resources.Load<Sprite>(pa + info.imgActivity);
    }
}
