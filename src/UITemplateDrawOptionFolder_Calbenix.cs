/*
 * Folder entry in the drawing template picker. It adds a name bar coloured from a hex string and a
 * padlock that mirrors the inherited enableProduct flag.
 */
using SimpleJSON;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

public class UITemplateDrawOptionFolder_Calbenix : UITemplateDrawOption_Calbenix
{
	public Color colorBarName;
	public Text textBarName;
	public Image imgBarName;
	[HideInInspector] public string colorHex;
	public int numOptions;
	public FolderDrawOption folder;
	[Header("UI")]
	public GameObject padlock;

	public void SetColorBar(string hex)
	{
		ColorUtility.TryParseHtmlString (hex, out colorBarName);
		imgBarName.color = colorBarName;
	}

	public void SetDisabled()
	{
		enableProduct = false;
		padlock.SetActive (true);
	}

	public void SetEnabled ()
	{
		enableProduct = true;
		padlock.SetActive (false);
		// colorHex must be set before enabling, since the bar colour is re-parsed from it here.
		SetColorBar (colorHex);
	}
}
