/*
 * Shows the window that follows picking an enabled coloring object. It holds a companion in its
 * own camera, the parent's email and three actions: scan the drawing in AR, send the template
 * request, or open the template PDF. view1 holds the choices and view2 the confirmation shown
 * after a successful send; hiding the window always resets to view1 and stops the companion's
 * voice. As in the activation window, Update lifts the window once while the on-screen keyboard is
 * visible and lowers it afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICalbenixWindowsProcess3DColoring : MonoBehaviour {

	public RectTransform rectWindows;
	public CanvasGroup canvasGroup;

	public GameObject view1;
	public GameObject view2;

	public Text textEmailUser;

	public Challenge_VIS_NAT_3D_Coloring_1 mainScript;

	string email;

    [Header("Companion 3D")]
    public GameObject cameraCompanionWindows;
    public GameObject lightsCompanionWindows;
    public Companion_In_Canvas companion3D;

    float w;
	float h;


    [HideInInspector]
    public Rect areaKeyboard;
    [HideInInspector]
    public bool statusMovedCanvas;
    float heightCanvas;


    public void Update()
    {

        if (TouchScreenKeyboard.visible)
        {
            MoveCanvasOpenKeyboard(rectWindows);

            return;
        }


        if (statusMovedCanvas)
        {
            MoveCanvasClosedKeyboard(rectWindows);
        }

    }


    #region Companion
    public void ShowCompanionWindows()
    {
        companion3D.SetCompanionIntelligence("Visual", false);

        cameraCompanionWindows.SetActive(true);
        lightsCompanionWindows.SetActive(true);
    }

    public void HideCompanionWindows()
    {
        cameraCompanionWindows.SetActive(false);
        lightsCompanionWindows.SetActive(false);
    }
    #endregion

    #region Set Dimensions windows
    public void SetSizeWindows()
	{
		float screenW = WelveLorInfo.screenWidth;

		if (WelveLorInfo.IsTablet())
		{
			w = screenW * 0.6f;
		}
		else
		{
			w = screenW * 0.8f;
		}

		// Height is 1.4 times width; a tablet with screenW 1000 gets 600 by 840.
		h = w * 1.4f;

		rectWindows.sizeDelta = new Vector2(w, h);
    }

	#endregion


	#region Show/Hide windows
	public void DisplayWindows(){

		if (w == 0) {
			SetSizeWindows ();
		}

		UIViewsController.instance.companionMsg.HideMessageNow();
		UIViewsController.instance.TurnOnCanvasGroup (canvasGroup);

        ShowCompanionWindows();

        // If no parent is loaded, the previous email, or null on first use, is shown.
        GetEmail();
		textEmailUser.text = email;
	}


	public void HideWindowsProcess(){
		UIViewsController.instance.TurnOffCanvasGroup (canvasGroup);
		view1.SetActive (true);
		view2.SetActive (false);

        HideCompanionWindows();
        companion3D.speakCompanion.StopVoiceSeq();

        UIViewsController.instance.companionMsg.ShowMessage(0f, false);
    }

	#endregion






	#region EVENTS
	public void TouchButtonScan()
	{
		Debug.Log("<ui><ar> - TouchButtonScan()");

		// nView is set before the AR view opens; EnableAR starts the camera before DisplayARView
		// shows its canvas.
		mainScript.nView = 1;

		UIViewsController.instance.TurnOffCanvasGroup (canvasGroup);
		view1.SetActive (true);
		view2.SetActive (false);
		// The object grid is hidden too, so only the AR view remains.
		UIViewsController.instance.TurnOffCanvasGroup (mainScript.uiGridShelf);

		mainScript.viewAR.EnableAR ();
		mainScript.viewAR.DisplayARView ();

	}



	public void TouchButtonSendEmail()
	{
		if (WelveLorInfo.CheckInternetFast (false, true)) {
			textEmailUser.text = email;

			REST_Calbenix api = DataController.instance.restCalbenix;
			api.UseLoader (false);
			// The template sent is the one for the statically selected object.
			UnityEngine.Networking.UnityWebRequest uwr = api.POST_SendTemplate3d_UWR (Challenge_VIS_NAT_3D_Coloring_1.objectSelected);

			StartCoroutine (api.WaitForRequest_SendTemplate_UWR (uwr, (int code) => {

				// Code 1 switches to the confirmation view and plays the companion's second
				// instruction sequence; code 0 plays the error sound; any other code changes
				// nothing.
				if (code == 1) {
					Debug.Log ("<challenge><api> - GOOD");

					view1.SetActive (false);
					view2.SetActive (true);

                    companion3D.SetCelebration();

                    companion3D.sequenceVoice = new VoiceSeq(mainScript.instructionsCompanion[1]);
                    companion3D.speakCompanion.PlayVoiceSeq(companion3D.sequenceVoice, false);

                } else if (code == 0) {
					Debug.LogError ("<challenge><api> - ERROR - General");
                    // Touch Sound
                    UIViewsController.instance.PlayError();
        }

			}));
		} else {
            UIViewsController.instance.PlayNeedInternet();
		}
	}


	public void TouchButtonOpenLink()
	{
        string link = "";
        string nameFile = "";
        string domain = "https://cdn.example/Assets/PDF/Templates/";

        // The selection is compared lowercased, so Flower and flower both match; an unknown object
        // leaves nameFile empty and the link points at the templates folder itself.
        switch (Challenge_VIS_NAT_3D_Coloring_1.objectSelected.ToLower())
        {
            case "flower":
                nameFile = "welvelor_calbenix_3d_flower.pdf";
                break;
            case "balloon":
                nameFile = "welvelor_calbenix_3d_balloon.pdf";
                break;
            case "palace":
                nameFile = "welvelor_calbenix_3d_palace.pdf";
                break;
            case "zeppelin":
                nameFile = "welvelor_calbenix_3d_zeppelin.pdf";
                break;
            case "planet":
                nameFile = "welvelor_calbenix_3d_planet.pdf";
                break;

            case "rainbow":
                nameFile = "welvelor_calbenix_3d_rainbow.pdf";
                break;

            default:
                break;
        }

        link = domain + nameFile;

        Debug.Log("<ui><ar> - TouchButtonOpenLink()");

        // The window closes before the connectivity check, so it is closed even when the link
        // cannot open.
        HideWindowsProcess ();

		if (WelveLorInfo.CheckInternetFast (false, true)) {
			Application.OpenURL (link);
		} else {
            UIViewsController.instance.PlayNeedInternet();
		}
	}


	public void TouchBackground()
	{
        HideWindowsProcess();
    }
	#endregion


	#region Email
	void GetEmail(){

        if (DataController.instance.parent != null)
        {
            email = DataController.instance.parent.email;
        }
    }
    #endregion

    #region MOVE CANVAS
    public void SetAreaKeyboard()
    {
        // Same rule as the activation window: 40% of heightCanvas, e.g. 400 for a canvas of 1000.
        areaKeyboard = new Rect(0, 0, Screen.width, ((float)heightCanvas / 2) - ((float)heightCanvas / 10));
    }

    public void MoveCanvasOpenKeyboard(RectTransform r)
    {
        SetAreaKeyboard();
        if (areaKeyboard.height != 0 && statusMovedCanvas == false)
        {
            statusMovedCanvas = true;
            float heightAboveKeyboard = heightCanvas - areaKeyboard.height;
            // With heightCanvas 1000 this is 600 − 400 = 200, and statusMovedCanvas keeps it from
            // repeating while the keyboard stays up.
            r.localPosition = new Vector2(0, heightAboveKeyboard - areaKeyboard.height);
        }
    }


    public void MoveCanvasClosedKeyboard(RectTransform r)
    {

        if (statusMovedCanvas == true)
        {
            statusMovedCanvas = false;
            r.localPosition = new Vector2(0, 0);
        }
    }
    #endregion
}
