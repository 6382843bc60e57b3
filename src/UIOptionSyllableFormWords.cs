/*
 * Shows one syllable slot whose valueGo stays hidden until a tile with the same upper-case value
 * is dropped on it; a match hides the tile and reports to OnCorrect, and a mismatch reports to
 * OnWrong.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIOptionSyllableFormWords : MonoBehaviour {
	public GameObject valueGo;
	public Text textValue;
	private string value;
	// Use this for initialization

	void Awake () {
		valueGo.SetActive(false);
	}
	public void Set(string syl, Vector2 colSize)
	{
		value = syl.ToUpper();
		textValue.text = syl.ToUpper();
		textValue.fontSize = Mathf.RoundToInt(colSize.x/2f);
		textValue.horizontalOverflow = HorizontalWrapMode.Overflow;
		textValue.verticalOverflow = VerticalWrapMode.Overflow;
		GetComponent<BoxCollider2D>().size = (colSize * 0.8f);
	}

	public void OnDrop(UIDragSyllableFormWords dropped)
	{
		// Matching is by text, so equal syllables fit either slot.
		if (dropped.value.ToUpper() == value) {
			valueGo.SetActive(true);
			dropped.gameObject.SetActive(false);

			Challenge_LIN_VIS_Form_Words_Contain_1.instance.OnCorrect(dropped.value.ToUpper());
		} else {
			Challenge_LIN_VIS_Form_Words_Contain_1.instance.OnWrong(dropped.value.ToUpper());
		}
	}
}
