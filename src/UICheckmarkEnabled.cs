/*
 * A checkbox that flips between shown and hidden on each touch. Depending on its type, it stores 1
 * (on) or 2 (off) under its own PlayerPrefs key. For break time it also plays or stops the shared
 * timer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UICheckmarkEnabled : MonoBehaviour
{
	public enum TYPE_CHECKMARK
	{
		BREAK_TIME,
		CONTINUE_ACTIVITY
	}

	public GameObject checkmark;

	public Image backgroud;

	public Color blueEnabled;

	public Color greyDisabled;

	/// <summary>
	/// Starts false, so the first touch enables the checkmark unless SetEnabled or SetDisabled ran
	/// before it.
	/// </summary>
	private bool enabledCheckmark;

	public TYPE_CHECKMARK type;

	public void SetEnabled()
	{
		enabledCheckmark = true;
		backgroud.color = blueEnabled;
		checkmark.SetActive(value: true);
	}

	public void SetDisabled()
	{
		enabledCheckmark = false;
		backgroud.color = greyDisabled;
		checkmark.SetActive(value: false);
	}

	public void TouchOption()
	{
		Debug.Log("<checkmark> - TouchOption()");
		if (enabledCheckmark)
		{
			SetDisabled();
			Debug.Log("<checkmark> - ENABLED We disabled");
			// The state shown on screen changes before the stored value and the timer are updated.
			if (type.Equals(TYPE_CHECKMARK.BREAK_TIME))
			{
				PlayerPrefs.SetInt("BREAK_TIME_ACTIVED", 2);
				DataController.instance.TIMER.Stop();
			}
			else if (type.Equals(TYPE_CHECKMARK.CONTINUE_ACTIVITY))
			{
				PlayerPrefs.SetInt("CONTINUE_ACTIVITY_ACTIVED", 2);
			}
		}
		else
		{
			SetEnabled();
			Debug.Log("<checkmark> - DISABLED We enabled");
			if (type.Equals(TYPE_CHECKMARK.BREAK_TIME))
			{
				PlayerPrefs.SetInt("BREAK_TIME_ACTIVED", 1);
				DataController.instance.TIMER.Play();
			}
			else if (type.Equals(TYPE_CHECKMARK.CONTINUE_ACTIVITY))
			{
				PlayerPrefs.SetInt("CONTINUE_ACTIVITY_ACTIVED", 1);
			}
		}
	}
}
