/*
 * One swatch in the onboarding avatar color bar. A touch clears the checkmarks through the
 * onboarding object, marks this swatch, and copies its color to the avatar image and the
 * chosen-color field. It then hides the bar after half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIColorAvatarSignUp : MonoBehaviour {

    [HideInInspector]
    public PleIQColor color;
    public Image colorCircle;
    public GameObject checkmark;
    public OnboardingLoginSignUp onboarding;

    public void TouchColorSelector(){
        onboarding.ResetColors();
        SetSelected();
        SetColorPleIQ(color);
        onboarding.imgColorAvatarSignUp.color = color.color;
        onboarding.pleiqColorAvatar = color;
        StartCoroutine(HideColorBar());
    }

    IEnumerator HideColorBar() {
        yield return new WaitForSeconds(0.5f);
        onboarding.HideBarColors();
    }

    public void SetSelected(){
        checkmark.SetActive(true);
    }

    public void SetEnabled(){
        checkmark.SetActive(false);
    }

    public void SetColorPleIQ(PleIQColor c){
        color = c;
        colorCircle.color = c.color;
    }
}
