/*
 * Closes the parent menu to return to camera mode, and switches between the menu's tabs. CloseMenu
 * clears static menu flags, runs a one-time focus setup tracked in PlayerPrefs, and refreshes
 * child data if a sync happened. It then resets reminders, restarts the timer and starts
 * HideCanvasMenu. That coroutine swaps the menu canvas group for the interface one, re-enables
 * tracking and rebuilds shelves when the AR mode changed. The Show methods recolor the three bar
 * options and open the matching window.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public class UIMenuBar : MonoBehaviour {

	public UIController ui;
	public UIMenuBarOption progress, profile, acount;
	public UIMenuWindows windows;
	public GameObject lightsCamera;
	public VuforiaBehaviour vuforiaBehaviour;
        
	/* ======== ======== ======== ======== ======== ======== ======== ======== */
	/* LOGOUT - START */
	/* ======== ======== ======== ======== ======== ======== ======== ======== */
	#region LOGOUT
	public void CloseMenu()
	{
		UIMenuWindows.opened = false;
		UIMenuRatingSection.inZoneToDisplayWindows = false;
		UIMenuRatingSection.launched = false;

		// The key defaults to 0, so the focus steps run only on the first close; writing 1 stops
		// them on later closes for as long as the stored value persists.
		int finishedSection = PlayerPrefs.GetInt("FOCUS_B1PS",0);
		if(finishedSection == 0)
		{
			PlayerPrefs.SetInt("FOCUS_B1PS",1);
			ui.focusButtonsParentsSection.Disable();
			ui.ReviewFocusActivation();
		}

		if(WelveLorInfo.haveSyncro)
		{
			ui.ChangeUIDataChildren();
			// Cleared after the refresh so later closes skip it until another sync sets the flag
			// again.
			WelveLorInfo.haveSyncro = false;
		}
			
		UIViewsController.instance.DetectLanguage();

		UIViewsController.instance.CleanMessage();
		PleIQReminderPlayTracking.beginPlayReminder = true;
		PleIQReviewLogs.ResetCounterReviewInternet();
		DataController.instance.TIMER.Play();
		// Runs HideCanvasMenu up to its yield, so the screen log below is written before the
		// canvases actually switch.
		StartCoroutine(HideCanvasMenu());
		// Guarda pantalla - Modo Cámara
		DataController.instance.ANA.LogScreen("camera_mode");
	}
	IEnumerator HideCanvasMenu()
	{
		// Yielding moves the canvas swap and tracker activation out of this call, so they run
		// after CloseMenu has returned.
		yield return new WaitForSeconds(0f);
		ui.TurnOffCanvasGroup(ui.canvasGroupUIMenu);
		ui.TurnOnCanvasGroup(ui.canvasGroupUIInterface);
		WelveLorInfo.instance.ActiveTracker(true);
		// Shelves are rebuilt only when the AR mode changed while the menu was open; any mode
		// other than BOOKS or CALBENIX rebuilds none.
		if(UIPointSelectorModeAR.lastMode != UIPointSelectorModeAR.newMode)
		{
			if(UIPointSelectorModeAR.newMode == ARDISPLAY.BOOKS)
			{
				ui.DisplayShelfProductsCX();
			}
			else if(UIPointSelectorModeAR.newMode == ARDISPLAY.CALBENIX)
			{
				ui.DisplayShelfProductsCalbenix();
			}	
		}
	}
	#endregion
	/* ======== ======== ======== ======== ======== ======== ======== ======== */
	/* LOGOUT - END */
	/* ======== ======== ======== ======== ======== ======== ======== ======== */


	/* ======== ======== ======== ======== ======== ======== ======== ======== */
	/* EVENT - START */
	/* ======== ======== ======== ======== ======== ======== ======== ======== */
	
	#region EVENT
	public void ShowProgress()
	{
		// Each Show method sets all six graphics: blue for the chosen option and dark grey for the
		// other two. The result therefore does not depend on which tab was active before.
		progress.textOption.GetComponent<Text>().color = WelveLorInfo.blue.color;
		progress.imageOption.GetComponent<Image>().color = WelveLorInfo.blue.color;
		profile.textOption.GetComponent<Text>().color = WelveLorInfo.dark_grey.color;
		profile.imageOption.GetComponent<Image>().color = WelveLorInfo.dark_grey.color;
		acount.textOption.GetComponent<Text>().color = WelveLorInfo.dark_grey.color;
		acount.imageOption.GetComponent<Image>().color = WelveLorInfo.dark_grey.color;
		windows.DisplayWindowsProgress();
	} 
	public void ShowProfiles()
	{
		progress.textOption.GetComponent<Text>().color = WelveLorInfo.dark_grey.color;
		progress.imageOption.GetComponent<Image>().color = WelveLorInfo.dark_grey.color;
		profile.textOption.GetComponent<Text>().color = WelveLorInfo.blue.color;
		profile.imageOption.GetComponent<Image>().color = WelveLorInfo.blue.color;
		acount.textOption.GetComponent<Text>().color = WelveLorInfo.dark_grey.color;
		acount.imageOption.GetComponent<Image>().color = WelveLorInfo.dark_grey.color;
		windows.DisplayWindowsProfile();
	} 
	public void ShowAcount()
	{
		progress.textOption.GetComponent<Text>().color = WelveLorInfo.dark_grey.color;
		progress.imageOption.GetComponent<Image>().color = WelveLorInfo.dark_grey.color;
		profile.textOption.GetComponent<Text>().color = WelveLorInfo.dark_grey.color;
		profile.imageOption.GetComponent<Image>().color = WelveLorInfo.dark_grey.color;
		acount.textOption.GetComponent<Text>().color = WelveLorInfo.blue.color;
		acount.imageOption.GetComponent<Image>().color = WelveLorInfo.blue.color;
		windows.DisplayWindowsAccount();
	} 
	#endregion
	/* ======== ======== ======== ======== ======== ======== ======== ======== */
	/* EVENT - END */
	/* ======== ======== ======== ======== ======== ======== ======== ======== */

}
