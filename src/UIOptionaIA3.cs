/*
 * Phrase text that, when a UIDragIA2 of the matching group is dropped, hides the dragged item,
 * shows completePhrase and reports OnCorrect. Any other group reports OnWrong, and Restart empties
 * both strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIOptionaIA3 : MonoBehaviour
{
	public Challenge_LIN_VIS_Complete_Word_1.Group value;
	public string completePhrase;

	private Text uiText;

	void Awake()
	{
		// Requires a Text component on the same object.
		uiText = GetComponent<Text>();
	}

	public void OnDrop(UIDragIA2 dropped)
	{
		Debug.LogWarning(dropped.value + " = " + value);
		if (dropped.value == value)
		{
			dropped.gameObject.SetActive(false);
			uiText.text = completePhrase;
			Challenge_LIN_VIS_Complete_Word_1.instance.OnCorrect(dropped.value);
		}
		else
		{
			Challenge_LIN_VIS_Complete_Word_1.instance.OnWrong(dropped.value);
		}
	}

	public void Restart()
	{
		completePhrase = "";
		uiText.text = "";
	}
}
