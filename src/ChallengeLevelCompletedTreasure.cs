/*
 * Runs the treasure chest pop-up that follows a new record. Start sizes the chest and its
 * particles from the canvas width and moves the bonus text onto its own overlay canvas. The first
 * OpenChest plays the sounds and the opening animation, shows the cubes and particles, and fades
 * in the bonus amount half a second later. A second OpenChest closes the pop-up by destroying that
 * canvas and calling OpenChest on the level-completed view.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ChallengeLevelCompletedTreasure : Experience 
{
	public GameObject cubesChest;
	private bool openChest = false;
	
	public GameObject chest;
	
	public GameObject particlesOneChest;
	public GameObject particlesTwoChest;
	public GameObject particlesThreeChest;
	
	public GameObject textBonusTime;
	
	public RectTransform rectCanvas;
	
	private GameObject canvasAuxText;
	
	//--- FUNCTIONS
	void Start () 
	{
		PleIQReminderPlayChallenge.reminderPlayChallengeStop = true;
		sounds = GetComponents<AudioSource>();
		// anim and sounds come from Experience and are read here before OpenChest uses them.
		anim = GetComponent<Animator>();
		
		ResizeChest();
		CreateCanvasAuxText();
	}
	
	private void CreateCanvasAuxText()
	{
		canvasAuxText = new GameObject("CanvasTextLevelCompletedTreasure");
		Canvas _c = canvasAuxText.AddComponent<Canvas>();
		_c.renderMode = RenderMode.ScreenSpaceOverlay;
		
		// Putting the bonus text on a screen-space overlay canvas draws it over the whole screen.
		SetParent(textBonusTime, canvasAuxText, false);
	}
	
	private void ResizeChest()
	{
		// Scales with the canvas width; e.g. a width of 600 gives a chest scale of 1, particle
		// scale of 2 and a 75 by 75 bonus text box.
		float scale = (rectCanvas.rect.width / 3) * 0.005f;
		
		chest.transform.localScale = new Vector3(scale, scale, scale);
		
		scale *= 2;
		particlesOneChest.transform.localScale = new Vector3(scale, scale, scale);
		particlesTwoChest.transform.localScale = new Vector3(scale, scale, scale);
		particlesThreeChest.transform.localScale = new Vector3(scale, scale, scale);
		
		textBonusTime.GetComponent<RectTransform>().sizeDelta = new Vector2(rectCanvas.rect.width / 8, rectCanvas.rect.width / 8);
	}
	
	public void OpenChest()
	{
		// openChest turns this button into a two-step action: first press opens the chest, the
		// next press closes the pop-up.
		if (!openChest)
		{
			sounds[0].Play();
			sounds[1].PlayDelayed(0.5f);
		
			anim.SetTrigger("open_chest");		
	
			cubesChest.SetActive(true);
	
			particlesOneChest.SetActive(true);
			particlesTwoChest.SetActive(true);
			particlesThreeChest.SetActive(true);
			
			openChest = true;
			
			StartCoroutine(ShowBonusTime());
		}
		else
		{
			CloseThis();
		}
    }
	
	private IEnumerator ShowBonusTime()
	{
		yield return new WaitForSeconds(0.5f);
		
		textBonusTime.GetComponent<Text>().text = "+" + CoinsController.instance.coinsBonusTime;
		textBonusTime.SetActive(true);
		
		StartCoroutine(UIEfects.FadeIn(textBonusTime.GetComponent<CanvasGroup>()));
	}
	
	private void CloseThis()
	{
		Destroy(canvasAuxText);
		
		// The level-completed canvas is searched under its clone name first, then its plain scene
		// name, matching the two ways that view is created.
		GameObject g = GameObject.Find("CanvasChallengeLevelCompleted(Clone)");
		
		if(g == null)
		{
			g = GameObject.Find("CanvasChallengeLevelCompleted");
		}
		g.GetComponent<ChallengeLevelCompleted>().OpenChest();
	}
}
