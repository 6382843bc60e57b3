/*
 * Handles one typed-word row. Set shows the item's image, stores its id and clears both marks.
 * OnEndEdit compares the trimmed, lowercased entry with the lowercased localized name. A match
 * shows the checkmark and asks whichever challenge instance exists to play success and validate; a
 * miss shows the bad mark and plays the error sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChunkWord_Inputfield : MonoBehaviour {

	public string id;
	public Image uiImage;
	public InputField uiInput;
	public GameObject uiCheckmark;
	public GameObject uiBadmark;

	//******* PUBLIC METHODS ***********

	public void Set(string id, Sprite spr){
		this.id = id;
		uiImage.sprite = spr;
		uiCheckmark.SetActive(false);
		uiBadmark.SetActive(false);
		
		transform.name = id;
	}
	
	public void OnEndEdit(){
		uiCheckmark.SetActive(false);
		uiBadmark.SetActive(false);
		
		// Only the typed text is trimmed, so " Coffee " matches the name "coffee".
		if(uiInput.text.ToLower().Trim() == DataController.instance.GetTextNameCharacter(id).ToLower()){
			uiCheckmark.SetActive(true);
			
			if(Challenge_LIN_VIS_Identify_Esdrujulas_Words.instance != null) {
				Challenge_LIN_VIS_Identify_Esdrujulas_Words.instance.PlayAudioSuccess();
				Challenge_LIN_VIS_Identify_Esdrujulas_Words.instance.ValidateInputs();
			}
			
			if(Challenge_LIN_VIS_Identify_Serious_Words.instance != null) {
				Challenge_LIN_VIS_Identify_Serious_Words.instance.PlayAudioSuccess();
				Challenge_LIN_VIS_Identify_Serious_Words.instance.ValidateInputs();
			}
		}else{
			if(Challenge_LIN_VIS_Identify_Esdrujulas_Words.instance != null) {
				Challenge_LIN_VIS_Identify_Esdrujulas_Words.instance.PlayAudioError();
			}
			
			if(Challenge_LIN_VIS_Identify_Serious_Words.instance != null) {
				Challenge_LIN_VIS_Identify_Serious_Words.instance.PlayAudioError();
			}
		
			uiBadmark.SetActive(true);
		}
	}
	
}
