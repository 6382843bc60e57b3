/*
 * Shows a companion banner, made of a character portrait and a text box, sized from the screen
 * width and faded in and out through a canvas group and a scale animation. ResizeUIElements,
 * called from Start, stores the banner and circle sizes in fields, and the SetOneLine-style
 * methods read those to size the text rect, so they must run after it. ShowMessageByID and
 * ShowMessageWithAudio set the text, hide at once, show again with an auto-hide time equal to the
 * audio length, and start AudioSeq. Coroutine handles let a new show cancel a pending timer, hide
 * animation or audio sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using System.Collections.Generic;

public class UICompanionMessage : MonoBehaviour {

	public enum CHARACTER_CIRCLE {
		PLEIQ, 
		SYTARO, 
		BETO,
	}

	[Header("CONTAINER")]
	public RectTransform contRect;
	public CanvasGroup canvasGroup;
	public AnimateScaleUpDown anim;

	[Header("CIRCLE")]
	public List<Sprite> imagesCharacters;
	public Image imageCircle;

	[Header("CIRCLE")]
	public RectTransform circleCompanion;

	[Header("BANNER")]
	public RectTransform bannerMessage;
	public Image imgBanner;

	[Header("TEXT")]
	public Text textMessage;
	public RectTransform textRect;

	[Header("COLOURS")]
	public Color bannerBlueLight;
	public Color blueTextBanner;

		//helpper vars
			float wT;
			/// <summary>
			/// Text box width, height and left shift, derived from the banner fields by the
			/// line-size methods.
			/// </summary>
			float hT;
			float xT;

			/// <summary>
			/// Banner width, x position and height set by ResizeUIElements; hB is public so other
			/// code can read the banner height.
			/// </summary>
			float wB;
			float xB;
			[HideInInspector] public float hB;

			/// <summary>
			/// Circle diameter and x position.
			/// </summary>
			float sC;
			float xC;
	
	/// <summary>
	/// msgDisplayed is true while shown; wasHided is set true by every show and false by every
	/// hide.
	/// </summary>
	[HideInInspector] public bool msgDisplayed = false;
	[HideInInspector] public bool wasHided = false;

	private Coroutine lastShowMessageRunnig;
	private Coroutine hideMessageRunning;
	private Coroutine audioSeqRunning;
	private AudioSource audioSeqSource;
	/// <summary>
	/// A one-shot Y override stored by PutInTopY and used by the next PutInTop, which then clears
	/// it.
	/// </summary>
	private bool needSpecialY = false;
	private float posY;

	[HideInInspector] public CHARACTER_CIRCLE currentMode;
	
	// Use this for initialization
	void Start () {
		ResizeUIElements();
	}

	/// <summary>
	/// The three colour setters swap the same pair of colours between text and banner, with white
	/// as a third option.
	/// </summary>
	public void SetBannerNormalColours(){
		textMessage.color = blueTextBanner;
		imgBanner.color = bannerBlueLight;
	}

	public void SetBannerBlueColours(){
		textMessage.color = Color.white;
		imgBanner.color = blueTextBanner;
	}

	public void SetBannerWhiteColours(){
		textMessage.color = blueTextBanner;
		imgBanner.color = Color.white;
	}

	/// <summary>
	/// For a phone width of 1000 this gives a banner of 720 by about 189.5 at x 200 and a circle of
	/// about 227.4 at x 80; on a tablet it is 750 by 125 at x 140.
	/// </summary>
	public void ResizeUIElements(){
		UIViewsController.instance.ReviewSizeDevice ();
		float wS = DataController.instance.width;
		SetContainer ();

		if (WelveLorInfo.IsTablet(wS)) {
			wB = wS * 75 / 100;
			hB = wB / 6;
			xB = wS * 14 / 100;
		} else {
			wB = wS * 72 / 100;
			hB = wB / 3.8f;
			xB = wS * 20 / 100;
		}

		sC = hB * 1.2f; // increase circle size
		xC = wS * 8 / 100;

		bannerMessage.sizeDelta = new Vector2 (wB, hB);
		bannerMessage.anchoredPosition = new Vector2 (xB, 0);

		circleCompanion.sizeDelta = new Vector2(sC, sC);
		circleCompanion.anchoredPosition = new Vector2(xC, 0);

		GetComponent<AnimateScaleUpDown> ().scaleSizeTarget = 1f;
	}

	private void SetContainer(){
		float contY = 0;
		float wS = DataController.instance.width;
		float hS = DataController.instance.height;

		if (WelveLorInfo.IsTablet (wS)) {

			// On a tall tablet screen, where height exceeds width by more than 140, this stores
			// 41% of the height, which PutInTop below uses in place of 38%.
			if (hS - wS > 140) {
				PutInTopY(DataController.instance.height * 41/100);
			}

			contY = wS / 3;
		} else {
			contY = wS / 3;
		}

		contRect.sizeDelta = new Vector2 (wS, contY);
		PutInTop ();
	}

	public void SetOneLine(string msg){
		SetText (msg);
		textMessage.alignment = TextAnchor.MiddleLeft;

		if (WelveLorInfo.IsTablet (DataController.instance.width)) {
			// The text takes 82% of the banner width on tablets and 79% elsewhere, and sits 3% of
			// the width left of its anchor; one line is 36% of the banner height, for example 45
			// when hB is 125.
			wT = wB * 82/100;
		} else {
			wT = wB * 79/100;
		}
		hT = hB * 36/100;
		xT = wB * 3/100;

		SetTextRect ();
	}

	private void SetText(string msg, bool preLocalized = true){
		textMessage.text = msg;
		// Reapplies the portrait sprite for the current character mode.
		CheckImageCircle ();
	}

	public void SetOneLineExpresion(string msg){
		SetText (msg);
		textMessage.alignment = TextAnchor.MiddleCenter;

		if (WelveLorInfo.IsTablet (DataController.instance.width)) {
			wT = wB * 82/100;
		} else {
			wT = wB * 79/100;
		}
		// The centred expression layout uses half the banner height.
		hT = hB * 50/100;
		xT = wB * 3/100;

		SetTextRect ();
	}

	public void SetDobleLineSize(string msg){
		SetText (msg);
		textMessage.alignment = TextAnchor.MiddleLeft;

		if (WelveLorInfo.IsTablet (DataController.instance.width)) {
			wT = wB * 82/100;
		} else {
			wT = wB * 79/100;
		}
		// The two-line layout uses 72% of the banner height.
		hT = hB * 72/100; 
		xT = wB * 3/100;

		SetTextRect ();
	}

	public void SetLinesByLeght(string msg){
		// Text longer than 25 characters gets the two-line layout.
		if (msg.Length > 25) {
			SetDobleLineSize (msg);
		}
		else {
			SetOneLine(msg);
		}
	}

	public void SetTextRect(){
		textRect.sizeDelta = new Vector2 (wT, hT);
		textRect.anchoredPosition = new Vector2 (-xT, 0);
	}
 	
 	/// <summary>
 	/// A running hide animation is cancelled and the message is treated as hidden, so the show
 	/// animation replays. A timeHide of 0 means no auto-hide. Because wasHided is true after any
 	/// show, the scale-in time is usually added, so timeHide 3 with secondsToTarget 0.5 starts
 	/// hiding at 3.5 s.
 	/// </summary>
 	public void ShowMessage ( float timeHide = 0 , bool notReview = false ){
		if (lastShowMessageRunnig != null) {
			StopCoroutine (lastShowMessageRunnig);
		}
		if (hideMessageRunning != null) {
			StopCoroutine (hideMessageRunning);
			hideMessageRunning = null;
			msgDisplayed = false;
		}

		if (!msgDisplayed) {
			UIViewsController.instance.TurnOnCanvasGroup (canvasGroup);
			anim.SetAnimToTarget ();	
			msgDisplayed = true;
			wasHided = true;
		}

		if (timeHide > 0) {
			
			if (wasHided) {
				lastShowMessageRunnig = StartCoroutine (RunTimeMessage (timeHide + anim.secondsToTarget));
 			} else {
				lastShowMessageRunnig = StartCoroutine (RunTimeMessage (timeHide));
			}
		}
	}

	public IEnumerator RunTimeMessage(float t){
		yield return new WaitForSeconds (t);
		// The hide coroutine is stored so a later ShowMessage can stop it mid-animation.
		hideMessageRunning = StartCoroutine(BeginHideMessage());
	}

	public IEnumerator BeginHideMessage(){
		Debug.Log ("<ui> - BeginHideMessage()");
 		anim.SetAnimToOrigin ();
 		yield return new WaitForSeconds(anim.secondsToOrigin);
 		UIViewsController.instance.TurnOffCanvasGroup(canvasGroup);

		msgDisplayed = false;
 		wasHided = false;
 	}

 	/// <summary>
 	/// Hides without animation and also stops any audio sequence and its source.
 	/// </summary>
 	public void HideMessageNow(){
		Debug.Log ("<ui> - HideMessageNow()");
 		UIViewsController.instance.TurnOffCanvasGroup(canvasGroup);
 		msgDisplayed = false;
 		wasHided = false;
		if (audioSeqSource != null) {
			if (audioSeqRunning != null) {
				StopCoroutine(audioSeqRunning);
				audioSeqRunning = null;
			}
			audioSeqSource.Stop();
		}
 	}

 	public void ShowMessageNow(){
		Debug.Log ("<ui> - ShowMessageNow()");
 		UIViewsController.instance.TurnOnCanvasGroup(canvasGroup);
 		msgDisplayed = true;
 		wasHided = true;
 	}

	public float ShowMessageByID(string i18id, VFS soundsVfs, bool hideOnComplete = true){
		
		string textLine = DataController.instance.GetTextActivities (i18id);
		// Looks for the clip under the id and then under Instructions/ with the same id.
		AudioClip audio = soundsVfs.Get<AudioClip> (i18id, preLanguageLocalize: true);

		// search in other folder // retrocompatibility
		if (audio == null) {
			audio = soundsVfs.Get<AudioClip> ("Instructions/" + i18id, preLanguageLocalize: true);
		}

		// Adds a full stop unless the text already ends in ".", ":", "?" or "!".
		textLine = (!textLine.EndsWith(".") && !textLine.EndsWith(":") && !textLine.EndsWith("?") && !textLine.EndsWith("!")) ? textLine + "." : textLine;

		SetLinesByLeght(textLine);
		// Hiding first resets the display state and stops earlier audio, so the message
		// re-animates and the clips do not overlap.
		HideMessageNow ();
		
		// A missing clip keeps the text up for one second.
		float audioTime = (audio == null) ? 1f : audio.length;
		if (hideOnComplete) {
			ShowMessage (audioTime);
		} else {
			ShowMessage (0);
		}
		audioSeqRunning = StartCoroutine (AudioSeq(new AudioClip[]{audio}));
		return audioTime;
	}

	public float ShowMessageWithAudio(string text, AudioClip[] audios, bool hideOnComplete = true){
		
		// This overload does not treat a trailing colon as an ending.
		text = (!text.EndsWith(".") && !text.EndsWith("?") && !text.EndsWith("!")) ? text + "." : text;
		
		SetLinesByLeght(text);
		HideMessageNow ();

		// The time starts at 1 s and adds every non-null clip, so clips of 2 s and 3 s give 6 s.
		float totalTime = 1;
		foreach (AudioClip audio in audios) {
			if (audio != null) {
				totalTime += audio.length;
			}
		}

		if (hideOnComplete) {
			ShowMessage (totalTime);
		} else {
			ShowMessage (0);
		}
		audioSeqRunning = StartCoroutine (AudioSeq(audios));
		return totalTime;
	}

	public float ShowMessageWithAudio(string text, AudioClip audio, bool hideOnComplete = true){
		return ShowMessageWithAudio (text, new AudioClip[]{ audio }, hideOnComplete);
	}

	/// <summary>
	/// Reuses or adds an AudioSource, then plays the clips one after another with a 0.2 s gap; null
	/// clips are skipped without waiting.
	/// </summary>
	IEnumerator AudioSeq(AudioClip[] audios){
		audioSeqSource = GetComponent<AudioSource> ();
		if (audioSeqSource == null) {
			audioSeqSource = this.gameObject.AddComponent<AudioSource> ();
		}
		foreach (AudioClip audio in audios) {
			if(audio != null){
				audioSeqSource.PlayOneShot(audio);
				yield return new WaitForSeconds(audio.length + .2f);
			}
		}
	}

	/// <summary>
	/// Returns null until AudioSeq has run at least once.
	/// </summary>
	public AudioSource GetAudioSeqSource(){
		return audioSeqSource;
	}

	public void PutInBottom(){
		// Places the container 35% of the screen height below its anchor, using a local value that
		// leaves the stored override untouched.
		float posY = -DataController.instance.height * 35/100;
		contRect.anchoredPosition = new Vector2 (0, posY);
	}

	/// <summary>
	/// Uses and clears the PutInTopY override if one is pending; otherwise places the container at
	/// 38% of the height.
	/// </summary>
	public void PutInTop(){

		if (needSpecialY) {

			contRect.anchoredPosition = new Vector2 (0, this.posY);
			needSpecialY = false;
			return;
		}

		float posY = DataController.instance.height * 38/100;
		contRect.anchoredPosition = new Vector2 (0, posY);

	}

	public void PutInTopY(float y){
		needSpecialY = true;
		posY = y;

		Debug.Log ("<ui> = PutInTopY() " + y);
	}

	public void SetBannerWhite(){
		bannerMessage.GetComponent<Image>().color = Color.white;

		// Turns on every Shadow component under the banner, including inactive ones skipped by the
		// lookup.
		foreach(Shadow shadow in bannerMessage.GetComponentsInChildren<Shadow>()){
			shadow.enabled = true;
		}
	}

	/// <summary>
	/// imagesCharacters must hold at least three sprites, in the order PLEIQ, SYTARO, BETO.
	/// </summary>
	public void CheckImageCircle(){
		if(currentMode.Equals(CHARACTER_CIRCLE.PLEIQ)){
			SetCompanionBanner();
		}
		else if(currentMode.Equals(CHARACTER_CIRCLE.SYTARO)){
			SetSytaroBanner();
		}
		else if(currentMode.Equals(CHARACTER_CIRCLE.BETO)){
			SetBetoBanner();
		}
	}

	public void SetCompanionBanner(){
		currentMode = CHARACTER_CIRCLE.PLEIQ;
		imageCircle.sprite = imagesCharacters [0];
	}

	public void SetSytaroBanner(){
		currentMode = CHARACTER_CIRCLE.SYTARO;
		imageCircle.sprite = imagesCharacters [1];
	}

	public void SetBetoBanner(){
		currentMode = CHARACTER_CIRCLE.BETO;
		imageCircle.sprite = imagesCharacters [2];
	}

}
