/*
 * Extends the dot selector so that it stands for one AR mode. A touch switches the UI to that mode
 * and redraws this dot and those of the selectors in othersSelectors. It then stores the resulting
 * ARDisplay in the static newMode and marks the progress section for a rebuild. The static fields
 * are shared by every selector.
 */
using UnityEngine;


using System.Collections.Generic;



public class UIPointSelectorModeAR : UIPointSelector {



	public ARDISPLAY mode;

	public UIController ui;

	public static ARDISPLAY lastMode;

	public static ARDISPLAY newMode;

	[HideInInspector]

	public List<UIPointSelectorModeAR> othersSelectors;

	/// <summary>
	/// Set to true by every touch.
	/// </summary>
	public static bool fromSelectorModeARSection;



	/// <summary>
	/// Order matters here: the UI switch runs first, so the dots, newMode and the bar buttons all
	/// see the state it leaves behind.
	/// </summary>
	public void TouchOption()

	{

		Debug.Log("<ar><mode><ui> - UIPointSelectorModeAR - TouchOption() " + mode);
		fromSelectorModeARSection = true;

		UIWindowsAccessActivities.ResetParametersViewsON ();



		if (ARDISPLAY.CUBES == mode)

		{

			ui.EnableModeCube ();

		}

		else if (ARDISPLAY.BOOKS == mode)

		{

			ui.EnableModeBook (false);

		}

		else if (ARDISPLAY.CALBENIX == mode)

		{

			ui.EnableModeCalbenix ();

		}





		ReviewCurrentModeAR ();



		// othersSelectors must already be set, as the account section does while building; the
		// list holds the other switches but not this one.
		foreach (UIPointSelectorModeAR item in othersSelectors)

		{

			item.ReviewCurrentModeAR ();

		}



		WelveLorInfo.openedCameraFistTime = true;

		newMode = DataController.ARDisplay;



		ui.SetBarButtons ();



		UIMenuProgressSection.needRebuilded = true;



	}



	/// <summary>
	/// The selected dot follows DataController.appType, not ARDisplay: PLEIQ selects cubes, CX
	/// selects books, CALBENIX selects Calbenix. For any other app type nothing changes.
	/// </summary>
	public void ReviewCurrentModeAR()

	{

		Debug.Log("<ar><account><mode><ui> - ReviewCurrentModeAR() by appType: " + DataController.appType.ToString());
	    if (DataController.appType.Equals(APPTYPE.WELVELOR))

		{

			if (ARDISPLAY.CUBES == mode)

			{

				SetSelected ();

			}

			else if (ARDISPLAY.BOOKS == mode)

			{

				SetUnselected ();

			}

			else if (ARDISPLAY.CALBENIX == mode)

			{

				SetUnselected ();

			}

		}

		else if (DataController.appType.Equals(APPTYPE.CX))

		{

			if (ARDISPLAY.BOOKS == mode)

			{

				SetSelected ();

			}

			else if (ARDISPLAY.CUBES == mode)

			{

				SetUnselected ();

			}

			else if (ARDISPLAY.CALBENIX == mode)

			{

				SetUnselected ();

			}

		}else if (DataController.appType.Equals(APPTYPE.CALBENIX))

        {

			if (ARDISPLAY.CALBENIX == mode)

			{

				SetSelected();

			}

			else if (ARDISPLAY.CUBES == mode)

			{

				SetUnselected();

			}

			else if (ARDISPLAY.BOOKS == mode)

			{

				SetUnselected();

			}

		}

    }



}
