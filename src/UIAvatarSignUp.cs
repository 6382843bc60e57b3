/*
 * Opens the onboarding color bar when the avatar profile is touched.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAvatarSignUp : MonoBehaviour
{

    public Image avatarColor;
    public OnboardingLoginSignUp onboarding;

    public void TouchAvatarProfile(){
        onboarding.ShowBarColors();
    }
    
}
