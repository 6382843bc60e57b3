/*
 * A role picker window built on a Dropdown. SetInfo fills the dropdown with a placeholder and
 * three roles, preselects the role saved in PlayerPrefs, and enables Continue only for a
 * non-placeholder choice. Continue writes the role to the parent data and PlayerPrefs. It then
 * sends the role with a PUT when a connection is found, or just closes the window otherwise.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;


public class UIWindowsRoleSelector : MonoBehaviour
{

    public Dropdown dropdown;
	public CanvasGroup canvasGroup;
	public RectTransform rectWindows;
	public RectTransform textTitle;
	public RectTransform textDescription;
    public RectTransform textDropdown;
    public RectTransform button;
	float wW;
	float hW;

	float hD;

    float wTextQuestionTest;
 	float hTextQuestionTest;

	float wB;
	float hB;

	private List<RoleInfoApp> rolesList;

	public UIButton uiButton;

	RoleInfoApp roleSelected;
	public List<string> listHandler;


	public void TouchButtonContinue(){
		// ReviewRoleSelection sets roleSelected before it enables the button, so the button state
		// gates the reads below.
		if(uiButton.isEnable){
			DataController.instance.parent.app_role = roleSelected.valueRoleApp;
			PlayerPrefs.SetString("ROLE_PROFILE_SIGNUP",roleSelected.valueRoleApp);
			if(WelveLorInfo.CheckInternetFast(false,true)){
				 DataController.instance.parent.app_country = WelveLorInfo.COUNTRY_APP;
				 SendRole();
			}else{
				UIViewsController.instance.HideWindowsRoleSelector();
			}
		}
	}

	public void SendRole(){
		// The button stays disabled while the request is in flight and is re-enabled for code 0 or
		// 1. The window closes only on code 0.
		uiButton.SetDisabled();
        REST_User rest = DataController.instance.restUser;
        rest.UseLoader(true);
        UnityWebRequest newpost = rest.PUT_Parent_UWR(DataController.instance.parent);
        StartCoroutine(rest.WaitForRequest_PUT_Parent_UWR(newpost, (code) => {
            switch (code) {
                case 0:
                    DataController.instance.SaveUserData();
                    Debug.Log("<role><country> - DONE SEND ROLE");
                    uiButton.SetEnabled();
                    UIViewsController.instance.HideWindowsRoleSelector();
                    break;
                case 1:
                     Debug.Log("<role><country> - Error ");
					uiButton.SetEnabled();
                    break;
            }
        }));
	}

	public void TouchContainer(){
		Debug.Log("<role> TouchContainer()");
		UIViewsController.instance.HideWindowsRoleSelector();
	}

	public void SetInfo(){
		PopulateBaseList();
		string roleInfo = PlayerPrefs.GetString("ROLE_PROFILE_SIGNUP","");
		if(!string.IsNullOrEmpty(roleInfo)){
			for(int i = 0;i< rolesList.Count;i++){
				// A value saved by UIRoleOption, such as "teacher", is found inside "teacher_app"
				// by Contains, which selects index 2. The first match wins.
				if(rolesList[i].valueRoleApp.Contains(roleInfo)){
					dropdown.value = i;
					break;
				}
			}
		}

		ReviewRoleSelection();
	}

	public void ReviewRoleSelection(){
		if(dropdown.value == 0){
			uiButton.SetDisabled();
		}else{
			roleSelected = rolesList[dropdown.value];
			uiButton.SetEnabled();
		}
		
	}

	private void PopulateBaseList(){
	    // The options are built only while listHandler is empty, so repeated SetInfo calls don't
	    // add them twice.
	    if(listHandler.Count<=0){
	    	rolesList = new List<RoleInfoApp>();
	        rolesList.Add(new RoleInfoApp(DataController.instance.GetTextUI("ui_onboarding_option_null"), "null"));
	        rolesList.Add(new RoleInfoApp(DataController.instance.GetTextUI("ui_onboarding_representative"), "representative_app"));
	        rolesList.Add(new RoleInfoApp(DataController.instance.GetTextUI("ui_onboarding_teacher"), "teacher_app"));
	        rolesList.Add(new RoleInfoApp(DataController.instance.GetTextUI("ui_onboarding_student"), "student_app"));
	        
	        listHandler = new List<string>();
	        foreach(RoleInfoApp r in rolesList){
	            listHandler.Add(r.nameText);
	        }
	        dropdown.AddOptions(listHandler);
	    }
	}

	public void DropdownChangeIndex(int index){
		ReviewRoleSelection();
	}

	public void SetSizeUI(){
		float sw = WelveLorInfo.screenWidth;
		float sh = WelveLorInfo.screenHeight;

		// Phones use an 80% wide window and tablets 57%, and the window is square since hW equals
		// wW. For a phone screen 1000 wide, wW = 800, wB = 555.6, hB = 396.8 and hD = 132.3.
		if(!WelveLorInfo.IsTablet(sw)){
			wW = (sw * 80f)/100f;
			wB = sw/1.8f;
			hB = wB/1.4f;
			hD = hB/3f;
			wTextQuestionTest = wW/1.2f;

			hTextQuestionTest = UIViewsController.hTextWindowsTitle *2.5f;
		}else{
			wW = (sw * 57f)/100f;
			wB = sw/2.5f;
			hB = wB/1.3f;
			hD = hB/3.5f;
			wTextQuestionTest = wW/1.2f;

			hTextQuestionTest = UIViewsController.hTextWindowsTitle *2.5f;
		}

		
		hW = wW * 1.0f;

		rectWindows.sizeDelta =  new Vector2(wW,hW);
		// Shifts the window up by 10% of half the screen height, for example 96 units on a screen
		// 1920 high.
		rectWindows.localPosition =  new Vector2(0f,(((sh/2)* 10)/100));

		float pTitle = (-hW*9)/100;
		float pDescription = (-hW*20)/100;

		RectTransform rT = textTitle;
		rT.sizeDelta =  new Vector2(wW,UIViewsController.hTextWindowsTitle);
		rT.anchoredPosition = new Vector2(0f,pTitle);

		RectTransform rD = textDescription.GetComponent<RectTransform>();
		rD.sizeDelta =  new Vector2(wTextQuestionTest,hTextQuestionTest);
		rD.anchoredPosition = new Vector2(0f,pDescription);


		RectTransform rDD = textDropdown;
		rDD.sizeDelta =  new Vector2(wB*1.25f,hD);
		// Vertical offsets are fractions of the window height measured downward: the title at 9%,
		// the description at 20%, the dropdown at about 56% (1/1.8) and the button at 70%.
		rDD.anchoredPosition = new Vector2(0f,-hW/1.8f);

		RectTransform rB = button;
		rB.sizeDelta =  new Vector2(wB,hB/2.5f);
		rB.anchoredPosition = new Vector2(0f,(-hW*70)/100);
	}
	
}
public class RoleInfoApp {
    public string nameText;
    public string valueRoleApp;
    public RoleInfoApp(string nc, string cc) {
        nameText = nc;
        valueRoleApp = cc;
    }
}
