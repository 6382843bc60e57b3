/*
 * One selectable role card in onboarding. A touch resets every card in onboarding.roles to normal
 * and plays the matching role audio. It then stores the enum name under ROLE_PROFILE_SIGNUP in
 * PlayerPrefs, logs an analytics event such as "pq_rol_teacher", and highlights this card as the
 * current option.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRoleOption : MonoBehaviour {

	public enum ROLE_OPTION{
    	_null,
    	representative,
    	teacher,
    	student
   	}

   	public ROLE_OPTION role;
   	public GameObject checkmark;
   	public Image border;
   	public Text textRole;
   	public Color colorSelected;
   	public Color colorNormalText;
   	public Color colorNormal;

   	public OnboardingLoginSignUp onboarding;

   	public void TouchRole(){
   		foreach(UIRoleOption r in onboarding.roles){
   			r.SetNormal();
   		}

   		// The _null role plays no audio but is still saved and logged as "_null".
   		if(role.Equals(ROLE_OPTION.representative)){
			onboarding.PlayAudioTeacher("representative");
		}else if(role.Equals(ROLE_OPTION.teacher)){
			onboarding.PlayAudioTeacher("teacher");
		}else if(role.Equals(ROLE_OPTION.student)){
			onboarding.PlayAudioTeacher("student");
		}

   		PlayerPrefs.SetString("ROLE_PROFILE_SIGNUP",role.ToString());
   		DataController.instance.ANA.FBEvent("pq_rol_"+role.ToString(), true);
   		SetSelected();
   	}

   	public void SetSelected(){
   		border.color = colorSelected;
   		textRole.color = colorSelected;
   		checkmark.SetActive(true);
   		onboarding.currentRoleOption = this;
   	}

   	public void SetNormal(){
   		border.color = colorNormal;
   		textRole.color = colorNormalText;
   		checkmark.SetActive(false);
   	}
}
