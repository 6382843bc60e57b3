/*
 * Shows the playing child's coin total and sizes the counter box to fit it. Start copies the coin
 * count from ChildrensController into the label and into CoinsController, then
 * ReviewSizeCoinCounter sets the box width, either fixed on the main screen or widened for each
 * digit past five. Touch counts taps, and on the 20th it flips a PlayerPrefs flag, reloads the
 * main scene and shows a three-second companion message.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICoinsIndicator : MonoBehaviour {

	public RectTransform coinCounter;

	public Text textNumbersCoins;

	public bool inMain;

	private float numberWidthMeasure;
	private float numberPosXMeasure;

	private float initPosXCoinCounter;
	private float initPosYCoinCounter;
	private float initWidthCoinCounter;

	int times;

	bool firstTime;

	// Use this for initialization
	void Start () {
		ChangeDataCoinsChildren();
		times = 0;
	}
	
	public void ChangeDataCoinsChildren(){
		// Does nothing when there is no controller instance or no child is playing.
		if(ChildrensController.instance != null && ChildrensController.instance.childPlaying != null){
			textNumbersCoins.text = ChildrensController.instance.childPlaying.coins.ToString();
			CoinsController.instance.coins = ChildrensController.instance.childPlaying.coins;
			ReviewSizeCoinCounter();
		}
	}

	//also used in UICoinAdded
	public void ReviewSizeCoinCounter(){

		// On the main screen only the width is set, and the position is left as it is.
		if(inMain){
			initWidthCoinCounter = 57.3f;
			coinCounter.sizeDelta = new Vector2(initWidthCoinCounter,coinCounter.rect.height);
		}else{
			numberWidthMeasure = 20; 
			numberPosXMeasure = 3;
			initWidthCoinCounter = 233.69f;
			initPosXCoinCounter = 42.1f;
			initPosYCoinCounter = -23.2f;

			// For example, 1234567 coins has 7 digits, so totalValue is 2 and the box grows by 40
			// in width and moves right by 6, added to its current size and position.
			if (CoinsController.instance.coins.ToString().Length > 5)
			{
				int totalValue = CoinsController.instance.coins.ToString().Length - 5;

				coinCounter.sizeDelta = new Vector2(coinCounter.rect.width + (numberWidthMeasure * totalValue), coinCounter.rect.height);
				coinCounter.localPosition = new Vector2(coinCounter.localPosition.x + (numberPosXMeasure * totalValue), coinCounter.localPosition.y);
			}
			else if (CoinsController.instance.coins.ToString().Length <= 5)
			{
				// Five or fewer digits restore the fixed width and anchored position.
				coinCounter.sizeDelta = new Vector2(initWidthCoinCounter, coinCounter.rect.height);
				coinCounter.anchoredPosition = new Vector2(initPosXCoinCounter, initPosYCoinCounter);
			}
		}
	}

	/// <summary>
	/// The counter is only reset in Start, so only the 20th tap toggles the flag and later taps do
	/// nothing.
	/// </summary>
	public void Touch(){
		times++;

		if (PlayerPrefs.GetInt("mode_mockup_cal",0) == 1) {
			if (times == 20) {
				PlayerPrefs.SetInt("mode_mockup_cal",0);
				ChallengeController.instance.LoadMainScene ();
				UIViewsController.instance.companionMsg.SetOneLineExpresion("OFF c30, c40, tl3, ln3, fsc45 y fsc56 t2.");
				UIViewsController.instance.companionMsg.ShowMessage(3);
			}
		} else {
			if (times == 20) {
				PlayerPrefs.SetInt("mode_mockup_cal",1);
				ChallengeController.instance.LoadMainScene ();
				UIViewsController.instance.companionMsg.SetOneLineExpresion("ON c30, c40, tl3, ln3, fsc45 y fsc56 t2.");
				UIViewsController.instance.companionMsg.ShowMessage(3);
			}
		}
	}
}
