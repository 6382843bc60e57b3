/*
 * One tappable cell in the model grid, linked to the challenge through mainScript and info. Touch
 * speaks the model name, then after 0.5 s either selects the model or opens the activation window
 * when the model is locked. enabledModel, set by SetEnabled or SetDisabled, decides which. The
 * shared canTouch flag is set back to true at the end in both cases.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UICalbenixItemGridOptionModeling : MonoBehaviour
{
	public Image	imgObject;
	public Image	backgroundImgObject;
	public Image	background;
	public GameObject padlock;
	public Text	textObject;
	public GameObject checkmark;

	[HideInInspector]
	public UICalbenixItemObject3DInfo	info;

	[HideInInspector]
	public Challenge_KIN_VIS_Modeling_Clay_1	mainScript;

	bool	enabledModel;
	bool	canTouch;

	public void SetDisabled(Color c, Material m)
	{
		enabledModel = false;
		background.color = c;
		imgObject.material = m;
		padlock.SetActive (true);
	}

	public void SetEnabled(Color c)
	{
		enabledModel = true;
		background.color = c;
		imgObject.material = null;
		padlock.SetActive (false);
	}

	public void Touch()
	{
		if (mainScript.canTouch) {

			// Cleared before the delay, so taps on any cell during the 0.5 s wait are ignored.
			mainScript.canTouch = false; 

			mainScript.PlayGridOptionAudio(info.slugObject3D);

			StartCoroutine (ContinueTouch (0.5f));
		}
	}

	IEnumerator ContinueTouch(float s)
	{
		yield return new WaitForSeconds (s);

		if (enabledModel) 
		{
			// On selection it shows the checkmark, publishes the slug and product for AR, opens
			// the process window and records the choice on the card.
			SetSelected ();

			Challenge_KIN_VIS_Modeling_Clay_1.objectSelected = info.slugObject3D;

			PleIQARController.specificModeCalbenix = info.product;

			PlayerPrefs.GetInt ("modeling_clay_" + info.slugObject3D, 0);
			mainScript.itemSelected = this.info;

			mainScript.windowsProcess.DisplayWindows (info.product.ToString().ToLower());
			mainScript.windowsProcess.DisplayWindows (info.product.ToString().ToLower());

			ChallengeController.instance.SetOptionInCard (info.slugObject3D.ToString(), true, Challenge_KIN_VIS_Modeling_Clay_1.cards.UAC_MCLAY.ToString());
		}
		else 
		{
			mainScript.windowsActivation.DisplayWindows (info.product.ToString().ToLower());
		}
		mainScript.canTouch = true;
	}

	public void SetSelected()
	{
		mainScript.ResetOptionGrid ();
		checkmark.SetActive (true);
	}

	public void SetCompleted()
	{
		backgroundImgObject.color = mainScript.greenColor;
	}

	public void SetUnselected()
	{
		checkmark.SetActive (false);
	}
}
