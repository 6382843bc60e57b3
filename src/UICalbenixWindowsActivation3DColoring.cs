/*
 * Shows the product activation window of the 3D coloring challenge: it sizes the window to the
 * screen, shows the chosen product, sends an entered code to the server and updates the grid when
 * the code is accepted. While the on-screen keyboard is visible, Update lifts the window once and
 * lowers it back when the keyboard closes. antiTouch blocks input while a request is pending and
 * is cleared by the reply callback or by error paths. productMode remembers the last product shown
 * so TouchNotHaveProduct can open its page.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICalbenixWindowsActivation3DColoring : MonoBehaviour {


	public RectTransform rectWindows;

	public CanvasGroup canvasGroup;


	public Text title;

	[Header("Image Product")]
	public Image imgProduct;
	public Sprite imgACOL1;
	public Sprite imgAMAR1;


	public Challenge_VIS_NAT_3D_Coloring_1 mainScript;

    [Header("INPUT")]
    public UICodeActivation uICodeActivation;

    public GameObject antiTouch;

    float w;
    float h;

    ARTELMODE productMode;

    [HideInInspector]
    public Rect areaKeyboard;
    [HideInInspector]
    public bool statusMovedCanvas;
    float heightCanvas;

    public void Update()
    {

        // The early return skips the lowering check while the keyboard is visible, so the window
        // only drops back after the keyboard closes.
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

		// Height is 1.7 times width; on a phone with screenW 1000 that gives 800 by 1360.
		h = w * 1.7f;

		rectWindows.sizeDelta = new Vector2(w, h);
	}

	#endregion


	#region Show/Hide windows
	public void DisplayWindows(){

		// w stays 0 until the first display, so the size is computed once and kept for later
		// openings.
		if (w == 0) {
			SetSizeWindows ();
		}

        UIViewsController.instance.companionMsg.HideMessageNow();
		UIViewsController.instance.TurnOnCanvasGroup (canvasGroup);
	}


	public void HideWindowsActivation()
    {
		UIViewsController.instance.TurnOffCanvasGroup (canvasGroup);
        UIViewsController.instance.companionMsg.ShowMessage(0f, false);

    }
	#endregion

	#region PRODUCT
	public void SetImgProduct(ARTELMODE am){

        productMode = am;

        // Modes other than ACOL1 and AMAR1 keep the previous title and image, though productMode
        // is still updated.
        if (am.Equals(ARTELMODE.ACOL1))
        {
            title.text = DataController.instance.GetTextUI("calbenix_product_acol1_twolines");
            imgProduct.sprite = imgACOL1;

        } else if (am.Equals(ARTELMODE.AMAR1))
        {
            imgProduct.sprite = imgAMAR1;
            title.text = DataController.instance.GetTextUI("calbenix_product_amar1_twolines");

        }
    }

	#endregion


	#region EVENTS
	public void TouchButtonActivation()
	{
        if (uICodeActivation.IsReadyCodeActivation())
        {
          // Blocks further touches while a request is running. It is cleared only in the reply
          // callback or on the error paths, so a valid-looking code that IsCalbenixCode rejects
          // leaves it on.
          antiTouch.SetActive(true);

          if(DataController.instance.IsCalbenixCode(uICodeActivation.textCode)){
				Debug.Log("<ui><challenge> - " + uICodeActivation.textCode);

				ActivationCalbenix();
             }

        } else {
			// Touch Sound
			UIViewsController.instance.PlayMissingInputData();

			// Color input wrong
			uICodeActivation.SetAllErrorColor();

			// DisplayErrorMsg
			UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_missing"));

            antiTouch.SetActive(false);
        }
	}




    #region Activation
    public void ActivationCalbenix()
    {
        REST_SignUp a = DataController.instance.restSignUp;



        // The request object is built before the connectivity check, and only the online branch
        // passes it to the waiting coroutine.
        UnityEngine.Networking.UnityWebRequest myr = a.PUT_AddCalbenixCode_UWR(uICodeActivation.textCode);

        if (WelveLorInfo.CheckInternetFast(false, true))
        {
            StartCoroutine(a.WaitForRequest_AddCalbenixCode_UWR(CASE_ACTIVATION.ACTIVATION, myr, (int code) =>
            {
                antiTouch.SetActive(false);

                // Codes not listed below only clear antiTouch, leaving the window and input as
                // they are.
                switch (code)
                {
                    case 2:
                        Debug.Log("<api><code><calbenix> - Account/Item activated");

                        // Guardar "code"
                        DataController.instance.SaveUserData();
                        // After the activated codes are reviewed, each grid option's cover is
                        // reviewed again, then the window closes and the entered code is cleared.
                        DataController.instance.parent.ReviewCodesActived();

                        foreach (var i in mainScript.gridOptions){
                            mainScript.ReviewStatusCover(i);
						}



						// Close Windows
						HideWindowsActivation();
					    uICodeActivation.ResetText();

                        break;
                    case 0:
                        Debug.Log("<api><code><calbenix> - Error Server");

                        // Color input wrong
                        UIViewsController.instance.PlayError();
                        uICodeActivation.SetAllErrorColor();
                        UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_server_error"));
                        break;
                    case 11:
                        // Invalid serial
                        Debug.Log("<api><code><calbenix> - Error Invalid");

                        // Play invalid serial
                        UIViewsController.instance.PlaySerialInvalid();

                        // Resaltar error
                        uICodeActivation.SetAllErrorColor();

                        // DisplayErrorMsg
                        UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_invalid"), true, false, 7);
                        break;

                    case 12:
                        // Serial en uso
                        Debug.Log("<api><code><calbenix> - Error In use");

                        // Play invalid serial
                        UIViewsController.instance.PlaySerialInvalid();
                        // Resaltar error
                        uICodeActivation.SetAllErrorColor();
                        // DisplayErrorMsg
                        UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_in_use"), true, false, 7);
                        break;
					case 13:
						Debug.Log("<api><code><calbenix> - Error License active");
						// Resaltar error
						uICodeActivation.SetAllErrorColor();
						// DisplayErrorMsg
						UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_missing"), true, false, 7);
                        break;
                    case 503:
                        UIViewsController.instance.ShowWindowsMaintenance();
                        break;
                }
            }));

        } else {
            UIViewsController.instance.PlayNeedInternet();
            antiTouch.SetActive(false);
        }
    }
    #endregion

    public void TouchNotHaveProduct(){


        Application.OpenURL(WelveLorInfo.instance.GetURLProduct(productMode.ToString()));
	}


	public void TouchBackground()
    {
        HideWindowsActivation();
    }
	#endregion



    #region MOVE CANVAS
    public void SetAreaKeyboard()
    {
        // Height is heightCanvas/2 − heightCanvas/10, i.e. 40% of heightCanvas; with 1000 that is
        // 400.
        areaKeyboard = new Rect(0, 0, Screen.width, ((float)heightCanvas / 2) - ((float)heightCanvas / 10));
    }

    public void MoveCanvasOpenKeyboard(RectTransform r)
    {
        SetAreaKeyboard();
        // statusMovedCanvas makes the lift happen once per keyboard opening; a zero height skips
        // it.
        if (areaKeyboard.height != 0 && statusMovedCanvas == false)
        {
            statusMovedCanvas = true;
            float aux = heightCanvas - areaKeyboard.height;
            // The window is placed at heightCanvas − 2 × area height, e.g. 1000 − 800 = 200.
            r.localPosition = new Vector2(0, aux - areaKeyboard.height);
        }
    }


    public void MoveCanvasClosedKeyboard(RectTransform r)
    {

        if (statusMovedCanvas == true)
        {
            statusMovedCanvas = false;
            // Restores the resting local position (0, 0) and clears the flag so the next keyboard
            // opening lifts the window again.
            r.localPosition = new Vector2(0, 0);
        }
    }
    #endregion
}
