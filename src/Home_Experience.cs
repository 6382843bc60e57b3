/*
 * Builds the home letter as either home or house, with two companions placed on it. The static
 * isHouse flag chooses the word in Awake and the rotation in GetCharacter. GetCharacter resets it
 * to false, so it must be set before this component wakes and affects only one build.
 * GetEnvironment clones the backdrop, loops an ambient clip when a SoundsHandler is present and
 * sets the walk cube radius to 32.
 */
using RalraRa;
using System;
using UnityEngine;
using Vuforia;
using Debug = UnityEngine.Debug;

public class Home_Experience : Letter
{
	/// <summary>
	/// Shared by all instances; a true value is consumed by the next GetCharacter.
	/// </summary>
	public static bool isHouse;

    private void Awake()
    {
        if (isHouse) {
            wordId = "house";
        } else {
            wordId = "home";
        }

        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();

        IncrementYPosition(0.5f);
        SetWord(WORD_FROM.TEXT_CHARACTERS);
    }
    public GameObject GetCharacter(GameObject obj = null)
    {
        GameObject copy = UnityEngine.Object.Instantiate(obj) as GameObject;
        SetScale(copy, 0.641f, 0.641f, 0.641f);
        SetPosition(copy, 0.000f, -0.011f, 0.000f);

        // House keeps zero rotation, while home is turned 180 degrees about Y.
        if (isHouse) {
            SetRotation(copy, 0, 0, 0);
        } else {
            SetRotation(copy, 0, 180, 0);
        }

        AddBoxCollider(copy, 1.5f, 1, 1.5f, new Vector3(0, 0.58f, 0.12f));
        copy.AddComponent<Home>();

		// In English the SightWordController child is hidden when it is present.
		if (DataController.lang == DataController.LANGUAGE.EN) {
		    var swords = copy.transform.Find("SightWordController");
		    if (swords != null) {
		        swords.gameObject.SetActive(false);
		    }
		}

		var h_ex		= GetComponent<PleIQTrackableEventHandler> ();

		// Both companions are cloned from the same preprocessed template, parented without keeping
		// world position, scaled to 0.23 and given a capsule collider for taps. showTransformation
		// is off, and typeCompanion picks the figure.
		var cp1			= GameObject.Instantiate (PleIQARController.instance.companionPreprocessed);
		cp1.name 										= "Companion Old";
		SetParent (cp1, copy, false);
		SetScale (cp1, 0.23f, 0.23f, 0.23f);
		SetPosition (cp1, -0.395f, 0.03f, 0.85f);
		AddCapsuleCollider (cp1, new Vector3(0, 0.9f, -0.1f), 0.7f, 1.6f, 1);
		var cp1Script 									= cp1.AddComponent<Companion_In_Cube> ();
		cp1Script.showTransformation 		    = false;
		cp1Script.typeCompanion 						= "Oldman";

		var cp2			= GameObject.Instantiate (PleIQARController.instance.companionPreprocessed);
		cp2.name 										= "Companion Girl";
		SetParent (cp2, copy, false);
		SetScale (cp2, 0.23f, 0.23f, 0.23f);
		SetPosition (cp2, 0.454f, -1.39f, 1.05f);
		SetRotation (cp2, 90, 0, 0);
		AddCapsuleCollider (cp2, new Vector3(0, 0.9f, -0.1f), 0.7f, 1.6f, 1);
		var cp2Script 									= cp2.AddComponent<Companion_In_Cube> ();
		cp2Script.showTransformation 		    = false;
		cp2Script.typeCompanion 						= "Girl";
		// Reset so that a later build defaults back to home.
		isHouse = false;
	    return copy;
    }

    public GameObject GetEnvironment(GameObject obj = null)
    {
        GameObject copy = UnityEngine.Object.Instantiate(obj) as GameObject;
        SetScale(copy, 0.628f, 0.628f, 0.628f);
        SetPosition(copy, 0.000f, -0.65f, 0.000f);
        SetRotation(copy, 0f, 180f, 0f);

        SoundsHandler soundHandler = copy.GetComponent<SoundsHandler>();
        if (soundHandler != null)
        {
            aEnv        = copy.AddComponent<AudioSource>();
            aEnv.clip   = soundHandler.GetSound("home_environment");
            aEnv.loop   = true;
            SetAudioMixer(aEnv, "Experience", "Environment");
            aEnv.Play();
        }

        copy.GetComponent<Walk.Cube> ().radius = 32;
        return copy;
    }
}
