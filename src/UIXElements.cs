/*
 * Serializable data shapes for a list of resources, each with title, description, info and URL
 * text in Spanish, English and Portuguese plus an image name.
 */
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 0618

using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
public class UIDataResourceElement
{
	public UIDataString title;
	public UIDataString desc;
	public UIDataString info;
	public UIDataString urls;
	public string nameImg;
}

[System.Serializable]
public class UIDataString
{
	public string es;
	public string en;
	public string pt;
}

[System.Serializable]
public class UIAllDataResources
{
	public List<UIDataResourceElement> resources;
}
