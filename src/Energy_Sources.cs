/*
 * Narrates energy sources through blackboard text and one AudioSource. Start queues a four-second
 * prompt to touch a power plant and caches the generator on the grandparent and the button child.
 * Each RefreshWord3D call cancels the previous narration, builds the 3D word for the chosen type,
 * and starts a chain. After 4.5 seconds the chain shows part 1 text and audio, then part 2 half a
 * second after part 1's clip ends.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class Energy_Sources : Experience {
    
    [HideInInspector]
    private WelveLorGeneration pg;
    [HideInInspector]
    public Energy_Sources_Button_Activity buttonActivity;

    bool runningDefinition = false;

    string idType;

    IEnumerator coroutineTouchPlant;
    IEnumerator coroutineNameEnergy;
    IEnumerator coroutineBlackboard;

    /// <summary>
    /// Must be assigned by other code before the touch-plant prompt fires, because it is written to
    /// without a null check.
    /// </summary>
    [HideInInspector]
    public TextMeshPro textBlackboard;

    void Start () {
        soundsHandler = GetComponent<SoundsHandler> ();
        SetAudio ();
        coroutineTouchPlant = WaitForNameEnergySources ();
        StartCoroutine (coroutineTouchPlant);
        // Requires a WelveLorGeneration on the grandparent and a child named "Button".
        pg = gameObject.transform.parent.parent.GetComponent<WelveLorGeneration>();
        buttonActivity = gameObject.transform.Find("Button").GetComponent<Energy_Sources_Button_Activity>();

        Debug.Log ("<language><i18n> " + DataController.instance.GetTextUI ("ui_enter_challenge"));
        buttonActivity.text.text = DataController.instance.GetTextUI ("ui_enter_challenge");
    }
		
	
	IEnumerator WaitForNameEnergySources(float s = 4f)
	{
        yield return new WaitForSeconds (s);
        SetTouchPowerPlant();
    }

    private void SetTouchPowerPlant()
    {
        Debug.Log ("<afla> - SetTouchPowerPlant()");
        string snp = "ui_energy_sources_blackboard_touch_power_plant";
        textBlackboard.text = DataController.instance.GetTextActivities (snp);
        Debug.Log ("<afla> - SetTouchPowerPlant() [" + snp + "_" + DataController.lang.ToString ().ToLower () + "]" );
        // Text and audio share one key; the clip name appends an underscore and the lower-cased
        // language, so both follow DataController.lang.
        Play(snp + "_" + DataController.lang.ToString ().ToLower ());
    }

	public void RefreshWord3D(Energy_Sources_Experience.TYPE_ENERGY te)
	{
        Debug.Log ("<afla><text> - RefreshWord3D() " + te.ToString ());
        // After the first call, a new selection stops the playing narration and the pending
        // coroutines so the old narration does not carry on under the new one.
        if (runningDefinition) {
            if (sounds [0].isPlaying) {
                sounds [0].Stop ();
            }
            if (coroutineNameEnergy != null) {
                StopCoroutine (coroutineNameEnergy);
            }
            if (coroutineBlackboard != null) {
                StopCoroutine (coroutineBlackboard);
            }
            if (coroutineTouchPlant != null) {
                StopCoroutine (coroutineTouchPlant);
            }
        }
        runningDefinition = true;
		// A type not listed here leaves idType unchanged from the previous call.
		switch (te) {
		case Energy_Sources_Experience.TYPE_ENERGY.COAL:
			idType = "coal_";
			break;
		case Energy_Sources_Experience.TYPE_ENERGY.DAM:
			idType = "dam_";
			break;
		case Energy_Sources_Experience.TYPE_ENERGY.GAS:
			idType = "gas_";
			break;
		case Energy_Sources_Experience.TYPE_ENERGY.NUCLEAR:
			idType = "nuclear_";
			break;
		case Energy_Sources_Experience.TYPE_ENERGY.PETROL:
			idType = "petrol_";
			break;
		case Energy_Sources_Experience.TYPE_ENERGY.SOLAR:
			idType = "solar_";
			break;
		case Energy_Sources_Experience.TYPE_ENERGY.TILDA:
			idType = "tilda_";
			break;
		case Energy_Sources_Experience.TYPE_ENERGY.WIND:
			idType = "wind_";
			break;
		}

        textBlackboard.text = "";

        // For COAL the word text key is coal_energy, and the clip key is coal_energy plus an
        // underscore and the lower-cased language name.
        string snp = idType + "energy";
        string snp_lang = snp + "_" + DataController.lang.ToString ().ToLower ();
        Debug.Log("<afla><text> - RefreshWord3D() snp: " + snp + " " + snp_lang);
        pg.CreateWord3D(DataController.instance.GetTextWords(snp), soundsHandler.GetSound(snp_lang), false);


        // The handle is kept so that the next RefreshWord3D call can stop this chain.
        coroutineNameEnergy = RunBlackboard();
        StartCoroutine (coroutineNameEnergy);

    }

    IEnumerator RunBlackboard(float tne = 4f)
    {
        yield return new WaitForSeconds (tne + 0.5f);
        Debug.Log ("<afla> - RunBlackboard()");
        textBlackboard.fontSize = 1f;
        string snp = "ui_energy_sources_blackboard_" + idType + "1";
        textBlackboard.text = DataController.instance.GetTextActivities (snp);
        Play (snp + "_" + DataController.lang.ToString ().ToLower ());

        // Part 2 waits for the length of the clip held in sounds[0] after Play, plus half a
        // second, so it follows part 1's narration.
        coroutineBlackboard = RunPart2(sounds[0].clip.length);
        StartCoroutine (coroutineBlackboard);

    }

    IEnumerator RunPart2(float s)
    {
        yield return new WaitForSeconds (s + 0.5f);
        string snp = "ui_energy_sources_blackboard_" + idType + "2";
        textBlackboard.text = DataController.instance.GetTextActivities (snp);
        Play (snp + "_" + DataController.lang.ToString ().ToLower ());
    }

	public void SetAudio()
	{
		AddAudioSources (gameObject, 1);
		sounds = GetComponents<AudioSource>();
		SetAudioMixers (sounds, "Experience", "Character");
	}

}
