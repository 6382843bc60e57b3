/*
 * Grid cell for one 3D coloring object. A touch stops current audio, publishes the item's slug as
 * the selected object and plays its name clip. It then opens either the process window, recording
 * the choice on the card, or the activation window for the item's product, depending on whether
 * SetEnabled or SetDisabled last ran.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICalbenixItemGrid3DColoring : MonoBehaviour {

	public Image imgObject;
	public Image background;
	public Text textObject;
	public GameObject padlock;

	[HideInInspector]
	public Challenge_VIS_NAT_3D_Coloring_1 mainScript;
    [HideInInspector]
    public UICalbenixItemObject3DInfo infoObject;

	/// <summary>
	/// False until SetEnabled runs, so an untouched cell sends users to the activation window.
	/// </summary>
	bool enableObj;

	public void Touch(){

        Debug.Log("<challenge><touch> - Touch()");

		PlayNameObject ();
	}



	void PlayNameObject(){

		AudioSource a = mainScript.audioSource;

		if (a.isPlaying)
			a.Stop ();

        Challenge_VIS_NAT_3D_Coloring_1.objectSelected = infoObject.slugObject3D;
        string audioName = infoObject.slugObject3D;

		AudioClip ac = mainScript.vfs.Get<AudioClip> (audioName);

		if (ac != null) {
			a.clip = ac;
			a.Play ();
		}

        // Access -------
		if (enableObj) {
            mainScript.windowsProcess.DisplayWindows();


            ChallengeController.instance.SetOptionInCard(infoObject.slugObject3D.ToLower(), true, Challenge_VIS_NAT_3D_Coloring_1.cards.UAC_CE3DO.ToString());

        } else {
            mainScript.windowsActivation.SetImgProduct(infoObject.product);
            mainScript.windowsActivation.DisplayWindows();
		}

    }

	public void SetDisabled(Color c, Material m){

		enableObj = false;

		((Graphic)background).color = c;
		((Graphic)imgObject).material = m;

		padlock.SetActive (true);
	}

	public void SetEnabled(Color c){
		
		enableObj = true;

		((Graphic)background).color = c;
		((Graphic)imgObject).material = null;

		padlock.SetActive (false);
	}
}
