using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SightWordSwitcher : MonoBehaviour
{
	List<SightWordController> allSightWordsParents = new List<SightWordController>();
    
	GameObject[] allSigthWords;
	Transform[] allSigthWordsTransform;

	public static bool SWBoolChecker;
	public static Image icon_button;
    

	// Start is called before the first frame update
	void Start()
	{
		icon_button = this.gameObject.GetComponent<Image>();
		// Applies the saved state from WelveLorInfo.instance to the icon and PlayerPrefs. It needs
		// icon_button, set on the line above.
		ReviewSightWord();
	}

	public void SightWordSwitcherController()
	{
		allSigthWords = GameObject.FindGameObjectsWithTag("SightWord");
		allSigthWordsTransform = new Transform[allSigthWords.Length];

		//Buscamos todos los gameobjects que tengan el script de los sightwords
		allSightWordsParents = FindObjectsOfType<SightWordController>().ToList();

		// SWBoolChecker holds the current state, so true means the overlays are shown and this
		// press turns them off.
		if (SWBoolChecker == true)
		{
			DisableSightWords();
			
			//analytics
			DataController.instance.ANA.LogButtonTouch("disable_sight_words");
			//el arreglo de todos los children de sightword, se destruye uno por uno
			for (int i = 0; i < allSigthWordsTransform.Length; i++)
			{
				// Objects tagged "SightWord" were gathered before the state flipped. Each is
				// destroyed one by one.
				allSigthWordsTransform[i] = allSigthWords[i].transform;
				Destroy(allSigthWordsTransform[i].gameObject);
			}
		}
		else
		{
			EnableSightWords();

			//analytics
			DataController.instance.ANA.LogButtonTouch("enable_sight_words");
			// Turning on only flags each SightWordController. Word objects destroyed earlier are
			// not recreated here.
			foreach (SightWordController SW in allSightWordsParents)
			{
				SW.SWInstancerCheckerModifier(true);
			}
		}
	}

	public static void ReviewSightWord()
	{
		//Si los sightwords estan activos
		if (WelveLorInfo.instance.SIGHT_WORD_APP == true)
		{
			//Mostramos los sightwords
			EnableSightWords();
		}
		//Si los sightswords estan desactivados
		else
		{
			//Desaparecemos los sightwords
			DisableSightWords();
		}
	}

	public static void EnableSightWords()
	{
		ChangeIconButton("ui_icon_sightwords_active");
		// Stored as 1 for on and 2 for off.
		PlayerPrefs.SetInt("SIGHT_WORD", 1);
		WelveLorInfo.instance.SIGHT_WORD_APP = true;
		SWBoolChecker = true;
	}

	public static void DisableSightWords()
	{
		ChangeIconButton("ui_icon_sightwords");
		PlayerPrefs.SetInt("SIGHT_WORD", 2);
		WelveLorInfo.instance.SIGHT_WORD_APP = false;
		SWBoolChecker = false;
	}

	public static void ChangeIconButton(string name)
	{
		// Sprites load from Resources/UI by name. icon_button is static and set in Start, so any
		// Start must run before these statics are called.
		icon_button.sprite = Resources.Load<Sprite>("UI/" + name);
	}
}
