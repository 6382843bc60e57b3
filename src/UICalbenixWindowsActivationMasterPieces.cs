/*
 * Drives a popup where the user enters a product activation code. DisplayWindows sizes and shows
 * it, and TouchButtonActivation checks that the input is complete. For a recognised code,
 * ActivationCalbenix sends it to the server and reacts to the returned status. A successful
 * activation saves user data, refreshes the activated codes and the cover of every grid option in
 * the main script, then closes the popup. Update polls the on-screen keyboard each frame, shifts
 * the window up while the keyboard is shown and restores it once after it closes.
 */
using System;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

public class UICalbenixWindowsActivationMasterPieces : MonoBehaviour
{
	public RectTransform rectWindows;
	public CanvasGroup canvasGroup;
	public Challenge_VIS_KIN_Master_Pieces_Calbenix_1 mainScript;
	[Header ("INPUT")]
	public UICodeActivation uICodeActivation;
	public GameObject antiTouch;
	[Header ("Image Product")]
	public Image imgProduct;
	public Sprite imgACOL1;
	public Sprite imgAMAR1;
	/// <summary>
	/// Window size in pixels. w stays 0 until SetSizeWindows runs, and DisplayWindows uses that as
	/// its not-yet-sized check.
	/// </summary>
	private float w; 
	private float h;
	private ARTELMODE productMode;

	[HideInInspector] public Rect areaKeyboard;
	/// <summary>
	/// True while the window is shifted for the keyboard, so the shift is applied once per keyboard
	/// opening and undone once.
	/// </summary>
	[HideInInspector] public bool statusMovedCanvas;
	private float heightCanvas;

	void Update()
	{
		if (TouchScreenKeyboard.visible)
		{
			MoveCanvasOpenKeyboard(rectWindows);
		}else
		{
			if(statusMovedCanvas)
			{
				MoveCanvasClosedKeyboard(rectWindows);
			}
		}
	}

	public void SetSizeWindows()
	{
		float w2 = WelveLorInfo.screenWidth;
		if(WelveLorInfo.IsTablet())
		{
			// Width is 60% of the screen on tablets and 80% otherwise, and height is 1.7 times
			// width: a 1000-pixel phone screen gives 800 by 1360.
			w=w2*0.6f;
		}else{
			w=w2*0.8f;	
		}
		h=w*1.7f;
		rectWindows.sizeDelta=new Vector2(w,h);
	}

	public void DisplayWindows()
	{
		if(w==0)
			SetSizeWindows();

		UIViewsController.instance.companionMsg.HideMessageNow();
		UIViewsController.instance.TurnOnCanvasGroup (canvasGroup);
	}

	public void HideWindowsActivation()
	{
		UIViewsController.instance.TurnOffCanvasGroup (canvasGroup);
		UIViewsController.instance.companionMsg.ShowMessage (0, false);
	}

	public void SetImgProduct(ARTELMODE am)
	{
		productMode = am;
		// Modes other than these two leave the current sprite in place.
		if(am.Equals(ARTELMODE.ACOL1))
			imgProduct.sprite = imgACOL1;
		else if(am.Equals(ARTELMODE.AMAR1))
			imgProduct.sprite = imgAMAR1;
	}

	public void TouchButtonActivation()
	{
		if(uICodeActivation.IsReadyCodeActivation())
		{
			// antiTouch blocks further taps while the request is pending, and the request callback
			// turns it off again.
			antiTouch.SetActive (true);
			if(DataController.instance.IsCalbenixCode(uICodeActivation.textCode))
			{   
				Debug.Log("<ui><challenge> - " +uICodeActivation.textCode);
				ActivationCalbenix();
			}
		}else
		{
			//Faltan datos
			UIViewsController.instance.PlayMissingInputData ();
			uICodeActivation.SetAllErrorColor();
			UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_missing"), true, true, 0);
			antiTouch.SetActive (false);
		}
	}

	public void ActivationCalbenix()
	{
		REST_SignUp restAdmin = DataController.instance.restSignUp;
		// The request is built before the connectivity check but is only sent through the
		// coroutine when that check passes.
		UnityWebRequest request2 = restAdmin.PUT_AddCalbenixCode_UWR(uICodeActivation.textCode);

		if(WelveLorInfo.CheckInternetFast())
		{
			StartCoroutine( restAdmin.WaitForRequest_AddCalbenixCode_UWR(CASE_ACTIVATION.ACTIVATION,request2, (int code) => 
			{
				// antiTouch is cleared for every returned status, including statuses with no case
				// below.
				antiTouch.SetActive(false);
				switch(code)
				{
				case STATUS_CODE.OKAY_2://EXITO: si y solo si se logró actualizar exitosamente la actividad paga
					Debug.Log("<api><code><calbenix> - Account/Item activated");
					DataController.instance.SaveUserData();
					DataController.instance.parent.ReviewCodesActived();
					// Each grid option's cover is re-evaluated so that items unlocked by this code
					// update at once.
					foreach(var t in mainScript.gridOptions)
					{
						mainScript.ReviewStatusCover(t);
					}
					HideWindowsActivation();
					uICodeActivation.ResetText();
					break;
				case STATUS_CODE.ERROR_0://Error de SERVER
					Debug.Log("<api><code><calbenix> - Error Server");
					UIViewsController.instance.PlayError();
					uICodeActivation.SetAllErrorColor();
					UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_server_error"), true, true, 0);
					break;
				case STATUS_CODE.ERROR_CALBENIX_11://Codigo no existe
					Debug.Log("<api><code><calbenix> - Error Invalid");
					UIViewsController.instance.PlaySerialInvalid ();
					uICodeActivation.SetAllErrorColor();
					UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_invalid"), true, false, 7);
					break;
				case STATUS_CODE.ERROR_CALBENIX_12://Codigo usado por otra persona
					Debug.Log("<api><code><calbenix> - Error In use");
					UIViewsController.instance.PlaySerialInvalid ();
					uICodeActivation.SetAllErrorColor();
					UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_in_use"), true , false, 7);
					break;
				case STATUS_CODE.ERROR_CALBENIX_13://Producto activado
					Debug.Log("<api><code><calbenix> - Error License active");
					uICodeActivation.SetAllErrorColor();
					UIViewsController.instance.DisplayErrorMsg(DataController.instance.GetTextUI("ui_error_code_missing"), true, false, 7);
					break;
				case STATUS_CODE.ERROR_503:
					UIViewsController.instance.ShowWindowsMaintenance();
					break;
				}
			}));
		}else
		{
			UIViewsController.instance.PlayNeedInternet();
			antiTouch.SetActive(false);
		}

	}


	public void TouchBackground()
	{
		HideWindowsActivation();
	}


	public void TouchNotHaveProduct()
	{
		// productMode is set only by SetImgProduct, so that method must run first; otherwise the
		// enum's default value selects the page.
		Application.OpenURL(WelveLorInfo.instance.GetURLProduct(productMode.ToString()));
	}




	public void SetAreaKeyboard()
	{
		// The keyboard area is taken as 40% of heightCanvas (half minus a tenth).
		areaKeyboard = new Rect(0, 0, Screen.width, heightCanvas/2-(heightCanvas/10));
	}
	public void MoveCanvasOpenKeyboard(RectTransform r)
	{
		SetAreaKeyboard();

		if (areaKeyboard.height != 0)
		{
			if(!statusMovedCanvas)
			{
				statusMovedCanvas = true;
				// With heightCanvas 1000, the area is 400, t is 600, and the window moves to local
				// y 200.
				float t = heightCanvas - areaKeyboard.height;
				r.localPosition = new Vector2(0,t - areaKeyboard.height);
			}
		}

	}
	public void MoveCanvasClosedKeyboard(RectTransform r)
	{
		if(statusMovedCanvas)
		{
			statusMovedCanvas = false;
			r.localPosition = new Vector2(0,0);
		}
	}

}
