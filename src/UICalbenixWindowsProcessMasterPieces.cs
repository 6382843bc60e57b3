/*
 * Drives a popup shown for an unlocked drawing folder. DisplayWindows sizes it, fills in the
 * parent account's email and shows a 3D companion with its own camera and lights. Sending the
 * email posts the selected folder's name to the server; on code 1 the popup switches from view1 to
 * view2, the companion celebrates and speaks, and progress is recorded. Opening the link instead
 * hides the popup, opens a PDF chosen by folder and records progress when online. Hiding resets
 * the popup to view1 and stops the companion's voice, and keyboard handling matches the activation
 * popup.
 */
using System;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

public class UICalbenixWindowsProcessMasterPieces : MonoBehaviour
{
	public RectTransform rectWindows;
	public CanvasGroup canvasGroup;
	public GameObject view1, view2;
	public Text textEmailUser;
	public Challenge_VIS_KIN_Master_Pieces_Calbenix_1 mainScript;
	/// <summary>
	/// Holds the last email read from DataController's parent and is left unchanged when there is
	/// no parent.
	/// </summary>
	string email;
	[Header("Companion 3D")]
	public GameObject cameraCompanionWindows;
	public GameObject lightsCompanionWindows;
	public Companion_In_Canvas companion3D;
	private float w;
	private float h;
	[HideInInspector] public Rect areaKeyboard;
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

	public void ShowCompanionWindows()
	{
		if(companion3D!=null)
		{
			companion3D.SetCompanionIntelligence("Visual", false);
			cameraCompanionWindows.SetActive(true);
			lightsCompanionWindows.SetActive(true);
		}

	}

	public void HideCompanionWindows()
	{
		if(cameraCompanionWindows!=null)
		{
			cameraCompanionWindows.SetActive(false);
			lightsCompanionWindows.SetActive(false);
		}
	}

	public void SetSizeWindows()
	{
		float w2 = WelveLorInfo.screenWidth;
		if(WelveLorInfo.IsTablet())
		{
			w=w2*0.6f;
		}else{
			w=w2*0.8f;	
		}
		// Uses the same width rule as the activation popup, but height is 1.4 times width: an
		// 800-wide window is 1120 tall.
		h=w*1.4f;
		rectWindows.sizeDelta=new Vector2(w,h);
	}

	public void DisplayWindows()
	{
		if(w==0)
			SetSizeWindows();

		UIViewsController.instance.companionMsg.HideMessageNow();
		UIViewsController.instance.TurnOnCanvasGroup (canvasGroup);
		ShowCompanionWindows();
		GetEmail ();
		textEmailUser.text = email;
	}

	public void HideWindowsProcess()
	{
		UIViewsController.instance.TurnOffCanvasGroup (canvasGroup);
		// Resetting the views here makes the next opening start on the send view rather than the
		// confirmation view.
		view1.SetActive(true);
		view2.SetActive(false);
		HideCompanionWindows ();
		companion3D.speakCompanion.StopVoiceSeq ();
		UIViewsController.instance.companionMsg.ShowMessage (0, false);
	}

	public void AddProgress()
	{
		// Progress is keyed by the folder enum name in lower case plus a fixed card name from the
		// main script's cards enum.
		ChallengeController.instance.SetOptionInCard (mainScript.folderSelected.folder.ToString().ToLower(), true, Challenge_VIS_KIN_Master_Pieces_Calbenix_1.cards.UAC_PMCPA.ToString());
	}

	public void TouchButtonSendEmail()
	{
		if(WelveLorInfo.CheckInternetFast())
		{
			textEmailUser.text = email;
			REST_Calbenix restCalbenix = DataController.instance.restCalbenix;
			restCalbenix.UseLoader(false);
			UnityWebRequest request = restCalbenix.POST_SendTemplate2d_UWR(mainScript.folderSelected.folder.ToString().ToLower());

			StartCoroutine(restCalbenix.WaitForRequest_SendTemplate_UWR(request, (int code) =>
				{
					switch(code)
					{
					// Only codes 0 and 1 are handled, and any other value changes nothing.
					case 0:
						Debug.LogError("<challenge><api> - ERROR - General");
						UIViewsController.instance.PlayError();
						break;
					case 1:
						Debug.Log("<challenge><api> - GOOD");
						view1.SetActive(false);
						view2.SetActive(true);
						companion3D.SetCelebration();
						// After a successful send, voice line index 2 of the main script's
						// companion instructions is played.
						companion3D.sequenceVoice = new VoiceSeq(mainScript.instructionsCompanion[2]);
						companion3D.speakCompanion.PlayVoiceSeq(companion3D.sequenceVoice, false);
						AddProgress();
						break;
					}
				}));
		}else
		{
			UIViewsController.instance.PlayNeedInternet();
		}
	}

	public void OpenCategory()
	{
		HideWindowsProcess ();
		mainScript.OpenCategory ();
	}

	public void TouchButtonOpenLink()
	{
		string url = "";
		string p = "https://downloads.example/Assets/PDF/CALBENIX/";
		string pdf = "";
		switch (mainScript.folderSelected.folder) 
		{
		case FolderDrawOption.CALBENIX_ANIMALS:
			pdf = "welvelor_calbenix_2d_animals.pdf";
			break;
		case FolderDrawOption.CALBENIX_FARM:
			pdf = "welvelor_calbenix_2d_farm.pdf";
			break;
		case FolderDrawOption.CALBENIX_ORIGINPEOPLE:
			pdf = "welvelor_calbenix_2d_originpeople.pdf";
			break;
		case FolderDrawOption.CALBENIX_DINOSAURS:
			pdf = "welvelor_calbenix_2d_dinosaurs.pdf";
			break;
		}

		url = p+pdf;
		// The popup closes before the connectivity check, so it closes even when offline. Progress
		// is recorded only when the link is actually opened.
		HideWindowsProcess ();
		if (WelveLorInfo.CheckInternetFast ()) 
		{
			Application.OpenURL (url);
			AddProgress ();
		} else {
			UIViewsController.instance.PlayNeedInternet ();
		}
	}

	public void TouchBackground()
	{
		HideWindowsProcess();
	}

	void GetEmail()
	{
		if(DataController.instance.parent!=null)
			email = DataController.instance.parent.email;
	}

	public void SetAreaKeyboard()
	{
		// Same keyboard rule as the activation popup: the area is 40% of heightCanvas, and the
		// window shifts to heightCanvas minus twice that area.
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
