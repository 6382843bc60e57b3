/*
 * Drives a colour button in the menu and the palette it opens. The avatar selector toggles its
 * checkmark and shows or hides the palette, opening it after one frame. Any other selector checks
 * itself, clears the avatar's checkmark and closes the palette after 0.25 s. It then copies its
 * colour to the avatar selector and refreshes the menu's palette.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using System.Collections;

public class UIColorSelector : MonoBehaviour {
	
	public GameObject checkmark;
	
	private static UIColorSelector oldSelector;

	public static bool displayed = false;
	
	public PleIQColor colorSelector;
	
	private UIMenuWindows menu;

	void Start () {
		SceneManager.GetActiveScene();
		// Needs an object named CanvasUIMenu holding UIMenuWindows in the scene.
		menu = GameObject.Find ("CanvasUIMenu").GetComponent<UIMenuWindows>();
	}
	
	public void ActiveCheckmark(bool act){
		if (act) {
			checkmark.SetActive (true);
		} else {
			checkmark.SetActive (false);
		}
	}

	public void SelectorTouch(){
		if(this.gameObject.name == "ColorAvatarSelector"){
			if(checkmark.activeSelf){
				checkmark.SetActive(false);
				StartCoroutine(WaitDisplayColorSelector(false));
			}else{
				checkmark.SetActive(true);
				StartCoroutine(WaitDisplayColorSelector(true));
			}
		}else{
			checkmark.SetActive(true);
			StartCoroutine(WaitDisplayColorSelector(false));

			menu.colorAvatarSelector.GetComponent<UIColorSelector>().ActiveCheckmark(false);
		}

		oldSelector = this;
	}

	IEnumerator WaitDisplayColorSelector(bool act){
		// Closing waits a quarter second so the new checkmark is seen before the palette
		// disappears.
		if(act){ yield return null;} 
		else {yield return new WaitForSeconds(.25f);}
		DisplayColorSelectorInMenu(act);
	}

	public void DisplayColorSelectorInMenu(bool act){
		displayed = act;

		foreach(GameObject co in menu.colorSelectors){
			co.SetActive(act);
		}

		menu.contColorSelector.transform.transform.GetChild(0).gameObject.SetActive (act);

		// oldSelector is set at the end of SelectorTouch, so after the delay it normally refers to
		// the selector just touched, whose checkmark is cleared here.
		if(this.gameObject.name != "ColorAvatarSelector"){
			menu.colorAvatarSelector.GetComponent<UIColorSelector>().colorSelector = colorSelector;
			menu.colorAvatarSelector.GetComponent<Image>().color = colorSelector.color;
			menu.RefreshColorPalette(colorSelector);

			oldSelector.checkmark.SetActive(false);
		}
	}
}
