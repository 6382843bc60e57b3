/*
 * Holds the name text and layout rects of a school level field.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMenuLevelFieldSchool : MonoBehaviour {

	[Header("ONLY SCHOOL")]
	public Text nameLevel;
	public RectTransform iLevel, tName, iArrow;

	private void Start ()
	{
	}
}
