/*
 * Shows a phrase with its missing word as a black run of underscores, and writes the lowercase
 * word into the gap when Complete is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class CWCR_Phrase : MonoBehaviour {

    public string id;
    public string idPhrase;
    public Text uiText;
    string completeWord;
    string incompletePhrase;

	public void Set(string i, string p, int hiddenWordChars, string tp, string cw, float size, int fSize)
	{
        id = i;
        idPhrase = p;
        incompletePhrase = tp;
		string phraseToShow = tp;
		string strLines = "";

		// For example, hiddenWordChars 5 gives "_____", wrapped as "<color=black>   _____
		// </color>" rich text.
		for (int j = 0; j < hiddenWordChars; j++) strLines += "_";
		strLines = "<color=black>   " + strLines + "   </color>";

		// Every "_" in the template is replaced by the padded blank.
		phraseToShow = tp.Replace("_", strLines);
		uiText.text = (phraseToShow);
		uiText.fontSize = fSize;
		completeWord = cw;
		// The collider copies the rect size, so the whole phrase row receives card overlaps.
		gameObject.GetComponent<BoxCollider2D>().size = gameObject.GetComponent<RectTransform>().sizeDelta;
	}

    public void Complete()
    {
        // Works from the stored template rather than the displayed text, so the padded blank is
        // not carried over.
        uiText.text = incompletePhrase.Replace("_", completeWord.ToLower());
    }
}
