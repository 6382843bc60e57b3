/*
 * Serializable colour slug, used for sound lookup, paired with its colour.
 */
using UnityEngine;

[System.Serializable]
public class UICalbenixItemObjectColor
{
	public string		slugColor;
	public Color32		color;
}
