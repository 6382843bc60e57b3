/*
 * Shows a phrase in a sibling Text, taken from the translation table by the upper-cased app
 * language and the phrase's enum index. Each method fetches the Text lazily, so UpdateWord and
 * SetWord also work when called before Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Word : MonoBehaviour
{
	public Challenge_INTER_LIN_1_Magic_Words.Phrases word;
    Text textWord;
    // Start is called before the first frame update
    void Start()
    {
		Debug.Log("<word> - Set text " + WelveLorInfo.instance.LANGUAGE_APP + " " + word);
		if (textWord == null)
		{
			textWord = GetComponent<Text>();
		}
		textWord.text = Challenge_INTER_LIN_1_Magic_Words.translations[WelveLorInfo.instance.LANGUAGE_APP.ToUpper()][(int)word];
		
    }

	public void UpdateWord()
	{
		if (textWord == null)
		{
			textWord = GetComponent<Text>();
		}
		textWord.text = Challenge_INTER_LIN_1_Magic_Words.translations[WelveLorInfo.instance.LANGUAGE_APP.ToUpper()][(int)word];
		Debug.Log("<word> - UpdateWord() " + GetComponent<Text>().text + " " + (int)word);
	}

	public void SetWord(Challenge_INTER_LIN_1_Magic_Words.Phrases w)
	{
		if (textWord == null)
		{
			textWord = GetComponent<Text>();
		}
		// Stores the phrase before drawing it, so a later UpdateWord redraws the same phrase.
		word = w;
		textWord.text = Challenge_INTER_LIN_1_Magic_Words.translations[WelveLorInfo.instance.LANGUAGE_APP.ToUpper()][(int)word];
		Debug.Log("<word> - SetWord() " + word + " " + GetComponent<Text>().text);
	}
	// Update is called once per frame
	void Update()
    {
        
    }
}
