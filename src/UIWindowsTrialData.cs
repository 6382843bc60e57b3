/*
 * Handles the trial sign-up window. It checks the connection, shows a name and double-email form
 * the first time, posts the data to the server, and on success stores TRIAL_PASS so later openings
 * go straight to the selected row's preview. Update raises the window while the touch keyboard is
 * visible and lowers it when the keyboard closes. The review methods set readyNameTM and
 * readyEmails, and ContinueOpenFreeMode needs both before it sends anything.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;
public class UIWindowsTrialData: MonoBehaviour
{   

    public GameObject containeTrialData;
    public RectTransform windowsTrialData;
    public InputField inputTrialDataName;
    public InputField inputTrialDataEmail1;
    public InputField inputTrialDataEmail2;
    public UIOptionTrialMode optionTrialMode;

    UIGridShelfPreviewRow rowSelected;

    public RectTransform rectWindows;

    [HideInInspector]
    public Rect areaKeyboard;
    /// <summary>
    /// True while the window sits raised for the keyboard; it guards both moves so each runs once
    /// per keyboard showing.
    /// </summary>
    [HideInInspector]
    public  bool statusMovedCanvas;
    private float heightCanvas;
    public RectTransform canvasParent;
    /// <summary>
    /// Stays 0 until BuildWindowsTrialData first sizes the window, so the layout runs only once.
    /// </summary>
    private float wWT ;
	private float hHT ;
    private float widthCanvas;
    private bool isTablet;

    private bool readyEmails;
    private bool readyNameTM;

    

    public  void Update()
	{
		if(TouchScreenKeyboard.visible){
			MoveCanvasOpenKeyboard(this.rectWindows);
		}else{
			if(statusMovedCanvas){				
				MoveCanvasClosedKeyboard(this.rectWindows);
			}
		}		
	}

    public void SetAreaKeyboard(){
		// The keyboard area is the bottom 40% of heightCanvas: for 1000 it is 500 - 100 = 400.
		areaKeyboard = new Rect(0, 0, Screen.width, (heightCanvas/2) -(heightCanvas/10));
	}
	public  void MoveCanvasOpenKeyboard(RectTransform r){		
		SetAreaKeyboard();
		// heightCanvas stays 0 until BuildWindowsTrialData runs, which gives a zero-height area,
		// so nothing moves before the window is built.
		if(areaKeyboard.height!=0 && !statusMovedCanvas){							
			statusMovedCanvas = true;
            float destY = heightCanvas - areaKeyboard.height;
			// destY minus the area height equals heightCanvas minus twice that height: with 1000
			// and 400 the window moves to y = 200.
			r.localPosition = new Vector2(0,destY-areaKeyboard.height);
		}
	}	

    public void MoveCanvasClosedKeyboard(RectTransform r){
		if(statusMovedCanvas){			
			statusMovedCanvas = false;
			r.localPosition = new Vector2(0,0);							
		}
	}


    public void OpenWindowsTrialMode(UIGridShelfPreviewRow row){
        Debug.Log("<trial> - OpenWindowsTrialMode()");
        rowSelected = row;
        // Both branches need a connection; without one the form never opens.
        if(WelveLorInfo.CheckInternetFast(false,true)){            
            // TRIAL_PASS becomes 1 once the server accepts the data, so returning users skip the
            // form.
            if(PlayerPrefs.GetInt("TRIAL_PASS",0) == 0 ){
                BuildWindowsTrialData();
                containeTrialData.SetActive(true);
            }else{
                ContinueTrialMode();
            }
		}else{
            UIViewsController.instance.PlayNeedInternet();
        }        		
		
    }

    public void CloseWindowsTrialData(){
        // Re-allows touches on shelf rows and clears the fields, so the next opening starts empty.
        UIGridShelfPreviewRow.canTouch = true;
        inputTrialDataName.text = "";
        inputTrialDataEmail1.text = "";
        inputTrialDataEmail2.text = "";
        containeTrialData.SetActive(false);
    }

    void BuildWindowsTrialData(){
        if(wWT <= 0){
                widthCanvas = canvasParent.rect.width;
                heightCanvas = WelveLorInfo.screenHeight;
                if(isTablet){
                    wWT = widthCanvas*0.57f;
                }else{
                    wWT = widthCanvas*0.8f;
                }                
                hHT = wWT*1.2f;
                Debug.Log("<ui><trial> - BuildWindowsTrialData() "+widthCanvas+" "+wWT+" "+hHT);

                windowsTrialData.sizeDelta = new Vector2(wWT, hHT);
                windowsTrialData.localPosition= new Vector2(0,0);
            }
    }

    public void ReviewNameTrialMode(GameObject obj){ //tm =  trial mode
        var auxName = obj.GetComponent<InputField>();
        if(auxName.text.Length >= 1){
            readyNameTM = true;
            UIViewsController.SetGreenInputfield(obj); 
            return;
        }else if(auxName.text.Length >= 0 && auxName.text.Length < 1){
            UIViewsController.SetGreyInputfield(obj);
        }
        readyNameTM = false;
    }

    public void ReviewEmailTrialMode(GameObject objAuxEmail){
        var auxEmail = objAuxEmail.GetComponent<InputField>();
        // Lowercases the field's own text before validating, so the value later read from it is
        // lowercase too.
        auxEmail.text = auxEmail.text.ToLower();
        if(DataController.instance.ReviewEmailExpression(auxEmail.text)){
            UIViewsController.SetGreenInputfield(objAuxEmail);
        }else{
            UIViewsController.SetGreyInputfield(objAuxEmail);
        }
    }

    public void ContinueOpenFreeMode(){
        var flagIncompleteData = false;
        // Without the key, GetInt returns 0, so a first run takes the form path.
        if(PlayerPrefs.GetInt("TRIAL_PASS") == 0){
            if(string.IsNullOrEmpty(inputTrialDataName.text)){
                UIViewsController.SetRedInputfield(inputTrialDataName.gameObject);
                flagIncompleteData = true;
            }

            if(string.IsNullOrEmpty(inputTrialDataEmail1.text)){
                UIViewsController.SetRedInputfield(inputTrialDataEmail1.gameObject);
                flagIncompleteData = true;
            }

            if(string.IsNullOrEmpty(inputTrialDataEmail2.text)){
                UIViewsController.SetRedInputfield(inputTrialDataEmail2.gameObject);
                flagIncompleteData = true;
            }

            if(!flagIncompleteData){
                //Review Types Trial Mode
                ReviewEmailsSelected(inputTrialDataEmail1.gameObject,inputTrialDataEmail2.gameObject);
                // readyNameTM is set only by ReviewNameTrialMode, so the name field must have been
                // reviewed before this; readyEmails was just set by the exact-match check.
                if(readyNameTM && readyEmails){

                    

                    if(WelveLorInfo.CheckInternetFast(false,true)){

                        REST_User restUser = DataController.instance.restUser;
                        restUser.UseLoader(true);
                        // Only the first email is sent; the second just has to match it.
                        var uwr = restUser.POST_TrialData_UWR(inputTrialDataName.text,inputTrialDataEmail1.text, DataController.lang.ToString(), UIGridShelfPreviewRow.companySelected.ToString());

                        StartCoroutine(restUser.WaitForRequest_TrialData_UWR(uwr, (code => {
                            // Code 0 stores TRIAL_PASS and continues, codes 1 and 2 show errors,
                            // and any other code does nothing.
                            switch(code){
                                
                                case 0: //GOOD
                                    Debug.Log("<trial> - GOOD");
                                    PlayerPrefs.SetInt("TRIAL_PASS",1);
                                    ContinueTrialMode();
                                    break;

                                case 1: //ERROR
                                    Debug.LogError("<trial> - ERROR - General");
                                    UIViewsController.instance.PlayError();
                                    break;
                                
                                case 2: //ERROR - email used                                    
                                    Debug.LogError("<trial> - ERROR - Email used");
                                    UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_email_used"),true,true,0);
                                    UIViewsController.instance.PlayError();
                                    break;

                            }
                        })));

                    }else{
                        UIViewsController.instance.PlayNeedInternet();
                    }
                }

            }else{
                UIViewsController.instance.PlayMissingInputData();
            }
        }else{
            ContinueTrialMode();
        }
        
    }

    public void ContinueTrialMode(){
        Debug.Log("<trial> - ContinueTrialMode() - Run Trial");
        CloseWindowsTrialData();
        // rowSelected is set by OpenWindowsTrialMode, which has to run first.
        rowSelected.ContinueRowPreview();                
    }

    public void ReviewEmailsSelected(GameObject email1, GameObject email2){
        readyEmails = false;
        var auxEmail1 = email1.GetComponent<InputField>();
        var auxEmail2 = email2.GetComponent<InputField>();
        // The match is exact and case-sensitive; two empty fields also match, but
        // ContinueOpenFreeMode rejects empty text before calling this.
        if(auxEmail1.text == auxEmail2.text){
            readyEmails = true;
            UIViewsController.SetGreenInputfield(email1);
            UIViewsController.SetGreenInputfield(email2);
        }else{
            readyEmails = false;
            UIViewsController.SetRedInputfield(email1);
            UIViewsController.SetRedInputfield(email2);
            UIViewsController.instance.PlayIncorrectData();
        }
    }


    
    


}
