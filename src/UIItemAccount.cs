/*
 * Holds references to one account menu entry's icon, label and background.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemAccount : MonoBehaviour
{
	[HideInInspector]
	public UIMenuAccountSection menuAccount;

	public Image icon;

	public Text text;

	public Image background;
}
