/*
 * Drop slot for Challenge_LIN_VIS_Complete_Word_1 that accepts a UIDragIA2 whose Group equals its
 * own. On a match it shows the dragged text in place of the line, hides the dragged item and
 * reports OnCorrect, and any other group reports OnWrong. Set assigns the expected group and
 * sizes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIOptionaIA2 : MonoBehaviour
{
	public GameObject valueGo;
	public RectTransform line;
	public Text textValue;
	Challenge_LIN_VIS_Complete_Word_1.Group value;

	void Awake()
	{
		valueGo.SetActive(false);
	}

	public void Set(Challenge_LIN_VIS_Complete_Word_1.Group a, Vector2 colSize, int fontSize, Vector2 rectSize)
	{
		value = a;
		textValue.fontSize = fontSize;

		if (line != null)
		{
			// Line thickness is a twentieth of the collider height, at least 1. For example,
			// colSize.y 60 gives 3, and 10 gives 0.5, raised to 1.
			float thick = colSize.y / 20f;
			if (thick < 1) thick = 1;
			line.sizeDelta = new Vector2(line.sizeDelta.x, thick);
		}

		GetComponent<RectTransform>().sizeDelta = rectSize;
		// The collider is 80% of colSize, for example 100x50 becomes 80x40.
		GetComponent<BoxCollider2D>().size = colSize * 0.8f;
	}
		
	public void OnDrop(UIDragIA2 dropped)
	{
		if (dropped.value == value)
		{
			textValue.text = dropped.textString.ToLower();
			valueGo.SetActive(true);
			dropped.gameObject.SetActive(false);
			if (line != null) line.gameObject.SetActive(false);
			Challenge_LIN_VIS_Complete_Word_1.instance.OnCorrect(dropped.value);
		}
		else
		{
			Challenge_LIN_VIS_Complete_Word_1.instance.OnWrong(dropped.value);
		}
	}

	public void Restart()
	{
		// Hides only the value display. The line and text keep their current state.
		valueGo.SetActive(false);
	}
}
