/*
 * A window for setting the screen time limit. SetInfo shows the saved limit, defaulting to 45 when
 * none is stored. ReviewTime validates each edit and colors the field, and Save passes the number
 * to the timer only while the last check passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWindowsTimerToPlay : MonoBehaviour
{
    bool canContinue = true;
    public CanvasGroup canvasGroup;
    public RectTransform rectWindows;
    public InputField inputFieldTime;
    float wW;
	float hW;

	public void SetSizeUI(){
		float sw = WelveLorInfo.screenWidth;
		float sh = WelveLorInfo.screenHeight;

		if(!WelveLorInfo.IsTablet(sw)){
			wW = (sw * 80f)/100f;
		}else{
			wW = (sw * 57f)/100f;
		}

		
		// Height is 1.3 times the width, so a window 800 wide is 1040 high.
		hW = wW * 1.30f; // Radio 20:26

		rectWindows.sizeDelta =  new Vector2(wW,hW);
		rectWindows.localPosition =  new Vector2(0f,(((sh/2)* 10)/100));
	}

    public void SetInfo(){
        int minutes = PlayerPrefs.GetInt("SCREEN_TIME_LIMIT",0);
        if(minutes==0){
            inputFieldTime.text = "45";
        }else{
            // The stored value is divided by 60 before display, so a stored 2700 shows as 45, and
            // integer division drops any remainder.
            inputFieldTime.text = (minutes/60)+"";
        }
    }

    public void TouchButtonSave(){
        Debug.Log("<timer> - TouchButtonSave() "+canContinue);
        if(canContinue){
            DataController.instance.TIMER.ChangeScreenTimeLimit(int.Parse(inputFieldTime.text));
            UIViewsController.instance.HideWindowsSetTimerToPlay();
        }
        
    }

    public void TouchExitWindows(){
    	UIViewsController.instance.HideWindowsSetTimerToPlay();
    }

    public void ReviewTime(GameObject obj){
        if(int.TryParse(obj.GetComponent<InputField>().text,out int result)){
            // Only 11 through 45 pass, so 10 and 46 are both rejected.
            if(result>10 && result<46){
                UIViewsController.SetGreenInputfield(obj);
                canContinue = true;

            }else{
                UIViewsController.SetRedInputfield(obj);
                canContinue = false;
            }
        }else{
            Debug.Log("<timer> Format not correct");
            UIViewsController.SetGreyInputfield(obj);
            canContinue = false;
        }
    }
	
}
