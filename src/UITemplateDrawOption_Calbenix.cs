/*
 * Handles a tap on a drawing template option. A blank option gives the main script a 1x1
 * transparent texture, and a single drawing gives it its loaded texture. A folder opens either the
 * process popup or the activation popup, depending on enableProduct. BeginPaint hides the panel
 * that matches the main script's indexCanvas and starts the paint prompt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

public class UITemplateDrawOption_Calbenix : MonoBehaviour
{
	public TypeTemplateOption type;
	public Image image;
	[HideInInspector] public string idImage;
	[HideInInspector] public Challenge_VIS_KIN_Master_Pieces_Calbenix_1 mainScript;
	[HideInInspector] public bool enableProduct;
	[HideInInspector] public UICalbenixItemObject3DInfo infoObject;

	Texture texture;

	public void Touch()
	{
		switch (type) 
		{
		case TypeTemplateOption.NEW:
			Texture2D f = new Texture2D (1, 1, TextureFormat.ARGB32, false); //make the texture
			f.SetPixels32 (new Color32[] { new Color32 (0, 0, 0, 0) }); //set the colour of the texture
			f.Apply (); //refresh the textture
			mainScript.SetCurrentTemplate (f);
			BeginPaint ();
			// indexCanvas is raised only after BeginPaint, so BeginPaint still sees the old value:
			// for example, 0 hides the template selector.
			mainScript.indexCanvas++;
			break;
		case TypeTemplateOption.SINGLE_DRAW:
			// An index of 1 becomes 2 before BeginPaint, and both values hide the folder group.
			if(mainScript.indexCanvas==1)
				mainScript.indexCanvas++;
			
			mainScript.SetCurrentTemplate (texture);
			BeginPaint ();
			break;
		case TypeTemplateOption.FOLDER_DRAW:
				StartCoroutine(ContinueDisplay());
			break;
		}
		Debug.Log ("<challenge> - mainScript.indexCanvas " + mainScript.indexCanvas);
	}

	IEnumerator ContinueDisplay()
	{
		mainScript.folderSelected = GetComponent<UITemplateDrawOptionFolder_Calbenix>();
		mainScript.PlaySelectedAudio ();
		// The delay lets the selection audio play before a popup opens.
		yield return new WaitForSeconds (0.8f);
		if (enableProduct) {
			mainScript.windowsProcess.DisplayWindows ();
		} else {
			mainScript.windowsActivation.SetImgProduct (infoObject.product);
			mainScript.windowsActivation.DisplayWindows ();
		}
	}

	public void BeginPaint()
	{
		Debug.Log ("<challenge> - BeginPaint() " + mainScript.indexCanvas);
		mainScript.buttonBack.SetActive (true);
		switch (mainScript.indexCanvas) 
		{
		case 0:
			mainScript.ShowTemplateSelector (mainScript.canvasGroupSelector, false);
			break;
		case 1: //Continua con la hoja seleccionada
			mainScript.ShowTemplateSelector (mainScript.canvasGroupFolder, false);
			break;
		case 2: //Continua con la hoja seleccionada
			mainScript.ShowTemplateSelector (mainScript.canvasGroupFolder, false);
			break;
		}
		StartCoroutine (mainScript.PlayLetsPaint());
	}

	public void SetTemplateSingle()
	{
        // The sprite and the texture are loaded from the same Images path, keyed by idImage.
        image.sprite = mainScript.vfs.Get<Sprite> ("Images/" + idImage, true);
        texture = mainScript.vfs.Get<Texture>("Images/" + idImage, true);
	}

	public void SetTemplateSingleFromFolder(FolderDrawOption folder)
	{
		// NA leaves both the image and the texture unchanged.
		if (folder.Equals (FolderDrawOption.NA))
			return;
		
        image.sprite = mainScript.vfs.Get<Sprite> ("Images/" + folder.ToString() + "/" + idImage, true);
        texture = mainScript.vfs.Get<Texture>("Images/" + folder.ToString() + "/" + idImage, true);
	}
}
