/*
 * Chooses the word id for a letter, symbol or number experience and loads that word's display text
 * into sub. SetExperience picks the id, then hands off to SetWord for the text lookup. The static
 * lastWordId is shared by every Letter, so a random pick avoids repeating the previous
 * experience's word.
 */
using System.Collections.Generic;
using UnityEngine;

public class Letter: Experience {
	[HideInInspector] public string wordId;
	public static string wordIdSpecialNameAudio;
	public string sub;
	public string cha;
	// 3D AR IN TAPETE
	public bool moveYPosition = false, moveZPosition = false;
	public float tPY = 0, tPZ = 0;
	[HideInInspector] public WORD_FROM wordFrom;

	List<string> expEnabled;
	public static string lastWordId;

    /// <summary>
    /// With no id given, one enabled word is used directly, several are drawn at random; e.g.
    /// enabled ["a","b"] with lastWordId "a" keeps drawing until "b" comes up.
    /// </summary>
    public void SetExperience(string idExperience = "", TYPE_EXP typeExperience = TYPE_EXP.LETTER, WORD_FROM wordFrom = WORD_FROM.TEXT_CHARACTERS) {
		if (typeExperience.Equals(TYPE_EXP.LETTER)) {
			expEnabled = GetExperiencesEnabledForLetter();
			Debug.Log ("<experience> = SetExperience() " + expEnabled.Count + " " + idExperience);
			if (string.IsNullOrEmpty (idExperience)) {
				if (expEnabled.Count == 1) {
					wordId = expEnabled [0];
					Debug.Log ("<experience> - SetExperience() - Case only 1 "+wordId);
					SetWord (wordFrom);
				} else if (expEnabled.Count > 1) {
					do { //Se ignora si es la misma palabra
						wordId = expEnabled [WelveLorInfo.instance.GetRandomNumber (0, expEnabled.Count)];
					} while (wordId == lastWordId);
					Debug.Log ("<experience> - SetExperience() - Case more that 1 "+wordId);
					SetWord (wordFrom);
				} else {
					wordId = "";
					Debug.LogError ("<experience> - SetExperience() - not enable for letter in current language");
				}
			} else {
				// An explicit id is accepted only if it is enabled for cha; otherwise wordId is
				// cleared and SetWord is skipped, leaving sub unchanged.
				if (expEnabled.Contains (idExperience)) {
					Debug.Log ("<experience> - SetExperience() - expEnable contain "+idExperience);
					wordId = idExperience;
					SetWord (wordFrom);
				} else {
					Debug.Log ("<experience> - expEnable NOT contain "+idExperience);
					wordId = "";
				}
			}
		} else if (typeExperience.Equals (TYPE_EXP.SYMBOL) || typeExperience.Equals (TYPE_EXP.NUMBER)) {
			wordId = idExperience;
			SetWord (wordFrom);
		}
		// Stored on every path, including a cleared id.
		lastWordId = wordId;
	}

	public List<string> GetExperiencesEnabledForLetter() {
		Debug.Log ("<experience> - GetExperiencesEnabledForLetter() "+cha+" "+DataController.lang+" "+DataController.instance.parent.locale);
		return WelveLorInfo.expByLetter [cha];
	}

    public void SetWord(WORD_FROM wordFrom = WORD_FROM.TEXT_CHARACTERS) {
		this.wordFrom = wordFrom;
		// Character names and plain words come from separate text tables in DataController.
		if (wordFrom.Equals (WORD_FROM.TEXT_CHARACTERS)) {
			sub = DataController.instance.GetTextNameCharacter (wordId);
		} else {
			sub = DataController.instance.GetTextWords (wordId);
		}
		Debug.Log ("<experience> - SetWord() "+sub+" "+wordId);
	}

	/// <summary>
	/// Only records the offset and sets the flag; moving the object is left to code that reads
	/// them.
	/// </summary>
	public void IncrementYPosition(float y) {
		moveYPosition = true;
		tPY = y;
	}

	public void IncrementZPosition(float z) {
		moveZPosition = true;
		tPZ = z;
	}
}
