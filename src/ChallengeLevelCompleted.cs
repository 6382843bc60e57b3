/*
 * Shows a challenge's level-completed screen and, when the whole challenge is finished, turns it
 * into a results view with times, coins and a continue bar. Start lays out the view, tints and
 * sets the challenge icon, and awards the level's coins. Update then plays the sounds once, either
 * at once when fromScene (and, if a next challenge scene is queued, loads "Loader" after the
 * display delay) or as soon as the companion object appears. When finishChallenge is set,
 * ResizeView stacks the result panels and starts ChangeViewToResults, which after the same delay
 * destroys the level view, shows the results and runs HaveNewRecord. A new record blocks the
 * buttons and opens a treasure canvas, whose close calls OpenChest here to restore the view.
 * haveNewRecord and needWaitToContinueChallenge decide whether the continue bar's timer starts in
 * DisplayNewView or only later in OpenChest.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChallengeLevelCompleted : Challenge
{	
	[Header("TYPE")]
	public bool fromScene = false;
	
	public GameObject companion3D;
	
	private GameObject confetti;
	private GameObject star;
	private GameObject cam;
	
	private int level;
	
	public GameObject contButtonsTop;
	public GameObject contButtonsTopLeft;
	public GameObject radialPogressBar;
	public GameObject bannerCongratulation;
	public GameObject contCirclesInfoCenter;
	public GameObject contButtonsBottom;
	public GameObject buttonReset;
	public GameObject buttonExit;
	public GameObject backTransparence;	
	
	public GameObject textBanner;
	public GameObject textCube;
	public GameObject textTimes;
	public GameObject testTimesNew;
	public GameObject textTimesOld;
	public GameObject textRecord;
	public GameObject text100;
	
	public GameObject newRecordRing; 
	public GameObject newRecordBar;
	
	public GameObject canvasTreasure;
	
	[Header("IMAGES ICON CHALLENGE")]
	public Image imgIconChallenge;	
	public Image imgIconChallengeResults;
	
	private GameObject ct;
	
	private bool haveNewRecord;
	
	public CanvasGroup canvasGroupResultView;
	
	//Coins
	public Text textNumbersCoins;
	public UICoinsIndicator coinsIndicator;
	
	public Image backgroudIconChallengeCompleted;
	public Image backgroudIconChallengeFinish;
	
	//--- LAYOUT
	[Header("CONTINUE CHALLENGE")]
	public UIContinueChallenge continueChallenge;
	public RectTransform rectNewRecord;
	public RectTransform rectCirclesInfo;
	public RectTransform rectContinueChallenge;
	public RectTransform rectButtonsExitPlayAgain;
	
	public Image imgLogo;
	public Text textTitleNextChallenge;
	public Text textNameNextChallenge;
	
	private float wContainerInfo;
	private float hContainerInfo;
	private float spaceBottom;
	private float spaceInside;
	private float posY;
		
	[HideInInspector]
	public bool needWaitToContinueChallenge; //Si existe alguna animacion de la barra ejecutándose
	
	/// <summary>
	/// Lets Update do its sound work only once; it stays true while the non-scene path is still
	/// waiting for the companion object.
	/// </summary>
	bool go = true;
		
	// Use this for initialization
	void Start () 
	{
		PleIQReminderPlayChallenge.reminderPlayChallengeStop = true;
		
		// level is set here only when fromScene; otherwise it keeps its value until
		// PlaySoundEffectLevel assigns it.
		if (fromScene)
			level = ChallengeController.instance.currentChallengeLevel + 1;
			
		ResizeView();
		
		SetBackgroundImageChallenge(backgroudIconChallengeCompleted);
		SetImageChallenge();
		
		// Coins are awarded only for a challenge the controller marked as initiated.
		if (ChallengeController.instance != null && ChallengeController.instance.challengeInitiated)
		{
			CoinsController.instance.AddCoinsInLevelCompleted(level, coinsIndicator);
		}

		Debug.Log("<challenge><completed><bar> - level: " + level);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (go) 
		{
			if (fromScene) 
			{
				go = false;
				PlaySoundEffectLevel(level);
				PlaySoundCongratulation();
				StartCoroutine(CallNextScene());
			} 
			else 
			{
				// Polled every frame until an object with this name exists, then the
				// congratulation plays once with that object as the companion.
				GameObject c3D = GameObject.Find("companion_in_canvas_level_completed");
				
				if (c3D != null)
				{
					go = false;
					
					companion3D = c3D;
				
					PlaySoundCongratulation();
				}
			}
		}
	}
	
	public void PlaySoundCongratulation()
	{
		Companion_In_Canvas companion = companion3D.GetComponent<Companion_In_Canvas>();
			
		AudioSource audio = companion3D.GetComponent<AudioSource>();
			
		int c;
			
		// The int overload of Random.Range excludes its maximum, so an intermediate level picks
		// congratulation index 3 or 4, and the last level always uses index 5.
		if (level < NorriRex.Level.levelsInChallenge)
			c = Random.Range(3, 5);
		else 
			c = 5;
			
		audio.clip = ChallengeController.instance.GetAudioClipCongratulation(companion.soundsCongratulations[c]);
		companion.sequenceVoice = new VoiceSeq(audio.clip);
		
		companion.speakCompanion.PlayVoiceSeq(companion.sequenceVoice);
	}
	
	public void PlaySoundEffectLevel(int l)
	{
		// Stores the level so that later calls such as PlaySoundCongratulation use it; the radial
		// bar and particles are set before the sound plays.
		level = l;
		
		AddAudioEffect();
		SetRadialBar(l);
		SetParticles(l);
		
		// Index 0 holds the level clip and index 1 the challenge clip, as loaded by
		// AddAudioEffect, so AddAudioEffect must run before this.
		if (l < NorriRex.Level.levelsInChallenge)
		{
			sounds[0].Play();
		}
		else
		{
			sounds[1].Play();		
		}
	}
	
	private void SetImageChallenge()
	{
		string pathIntelligenceImages = "Images/Logos Activities/";
		
		// The same loaded sprite goes to both the level icon and the results icon.
		imgIconChallengeResults.sprite = imgIconChallenge.sprite = Resources.Load<Sprite>(pathIntelligenceImages + Challenge.imageChallenge);
	}
	
	private void SetBackgroundImageChallenge(Image img)
	{
		if (ChallengeController.instance != null) 
		{	
			// Nothing is tinted when there is no ChallengeController instance.
			WelveLorInfo.SetColorsIntelligences();
			
			img.color = WelveLorInfo.GetColorIntelligences(ChallengeController.instance.challengeIntelligence);
		}
	}
	
	private IEnumerator CallNextScene()
	{
		yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
		
		// The queued scene name is handed over through newScene and newChallengeScene is emptied,
		// so one queued scene is loaded once; with nothing queued, this view stays on screen.
		if (ChallengeController.instance.newChallengeScene != "") 
		{
			ChallengeController.instance.newScene = ChallengeController.instance.newChallengeScene;
			ChallengeController.instance.newChallengeScene = "";
		
			SceneManager.LoadScene("Loader");
		}
	}
	
	private void ResizeView()
	{
		RectTransform rt = gameObject.GetComponent<RectTransform>();
		
		float w = rt.rect.width;
		float h = rt.rect.height;
		
		//---
		if (w <= 145)
		{
			contButtonsTop.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			contButtonsTopLeft.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		}
		else if (w >= 145 && w <= 200)
		{
			contButtonsTop.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			contButtonsTopLeft.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		}
		
		//--- Caracteristicas de iPhone X
		if (DataController.instance != null && DataController.instance.iPhoneX)
		{
			// Moves both top button groups down by 3.1% of the view width, e.g. 11.625 units for a
			// width of 375.
			float mIPhoneX = w * 3.1f / 100;
			
			RectTransform _rt = contButtonsTop.GetComponent<RectTransform>();
			_rt.localPosition = new Vector2(_rt.localPosition.x, _rt.localPosition.y - mIPhoneX);
			
			_rt = contButtonsTopLeft.GetComponent<RectTransform>();
			_rt.localPosition = new Vector2(_rt.localPosition.x, _rt.localPosition.y - mIPhoneX);
		}
				
		//--- VERTIAL LAYOUT
		float spaceV = h * 6 / 100;
	
		if (ChallengeController.instance != null && ChallengeController.instance.finishChallenge)
		{
			if (w >= 160)
			{
				RectTransform rtBannerCongratulation = bannerCongratulation.GetComponent<RectTransform>();
			
				if(w > 250)
				{
					rtBannerCongratulation.offsetMax = new Vector2(rtBannerCongratulation.offsetMax.x, rtBannerCongratulation.offsetMax.y + spaceV * 1.8f);
					rtBannerCongratulation.localPosition = new Vector2(rtBannerCongratulation.localPosition.x, rtBannerCongratulation.localPosition.y - spaceV * 2);
				}
				else
				{
					rtBannerCongratulation.offsetMax = new Vector2(rtBannerCongratulation.offsetMax.x, rtBannerCongratulation.offsetMax.y + spaceV);
					rtBannerCongratulation.localPosition = new Vector2(rtBannerCongratulation.localPosition.x, rtBannerCongratulation.localPosition.y - spaceV * 1.2f);
				}
			}
			
			
			// Tablets get narrower containers with more bottom space; e.g. a phone width of 300
			// gives a 270 wide container, 108 high, spaceBottom 21 and spaceInside 10.5.
			if (WelveLorInfo.IsTablet(w))
			{
				wContainerInfo = w * 0.7f;
				spaceBottom = w * 0.1f;
				spaceInside = spaceBottom / 3;
			}
			else
			{
				wContainerInfo = w * 0.9f;
				spaceBottom = w * 0.07f;
				spaceInside = spaceBottom / 2;
			}
			
			hContainerInfo = wContainerInfo / 2.5f;
			
			rectContinueChallenge.sizeDelta = new Vector2(wContainerInfo, hContainerInfo * 1.1f);
			rectCirclesInfo.sizeDelta = new Vector2(wContainerInfo, hContainerInfo * 1.2f);
			rectButtonsExitPlayAgain.sizeDelta = new Vector2(wContainerInfo, hContainerInfo);
		
			// Panels are stacked bottom-up: exit/play-again buttons first, then the continue bar
			// if shown, then the info circles, then the new-record block, with posY carrying the
			// running height.
			posY = 0 + spaceBottom;
			rectButtonsExitPlayAgain.anchoredPosition = new Vector2(0, posY);
		
			//Se muestra la barra de continuar reto solo si es posible
			if (UIContinueChallenge.DisplayModuleChallenge())
			{
				posY += hContainerInfo + spaceInside;
				rectContinueChallenge.anchoredPosition = new Vector2(0, posY);
			
				posY += rectCirclesInfo.rect.height - (spaceInside);
				
				continueChallenge.ReviewPeformance();
			}
			else
			{
				rectContinueChallenge.gameObject.SetActive(false);
				
				// Without a continue bar, the circles are lifted by 35% of the view height
				// instead.
				posY += (h / 2) * 0.7f;
			}
		
			rectCirclesInfo.anchoredPosition = new Vector2(0, posY);
		
			if (WelveLorInfo.IsTablet(w))
			{
				posY += rectCirclesInfo.rect.height + (spaceBottom / 2); 
			}
			else
			{
				posY += rectCirclesInfo.rect.height + (spaceBottom / 2);
			}
			
			rectNewRecord.anchoredPosition = new Vector2(0, posY);
			
			// The switch to the results view is scheduled only when the whole challenge is
			// finished, so a plain level-completed view never changes into results.
			StartCoroutine(ChangeViewToResults());
		}
	}
	
	#region Methods
	private void SetRadialBar(int l)
	{
		// Looks the bar up by scene name each call rather than using radialPogressBar, which
		// DestroyOldView later destroys.
		GameObject.Find("RadialProgressBar").gameObject.GetComponent<RadialLevelBar>().SetValuesByLevel(l);
	}	
	
	private void SetParticles(int l)
	{
		if (fromScene)
		{
			// Unity adds "(Clone)" to the names of instantiated objects, so the non-scene path
			// finds the camera under the clone name.
			cam = GameObject.Find("CameraChallengeLevelCompletedWin3D").gameObject;
		}
		else
		{
			cam = GameObject.Find("CameraChallengeLevelCompletedWin3D(Clone)").gameObject;
		}
		
		confetti = cam.transform.Find("confetti_particles").gameObject;
		confetti.SetActive(false);
			
		star = cam.transform.Find("star_particles").gameObject;
		star.SetActive(false);
			
		// Both effects are switched off first, so only one is shown: confetti for an intermediate
		// level, stars for the last level.
		if (l < NorriRex.Level.levelsInChallenge) confetti.SetActive(true);
		else star.SetActive(true);
	}	
	
	private void AddAudioEffect() 
	{
		AddAudioSources(gameObject, 2);
		sounds = gameObject.GetComponents<AudioSource>();
	
		sounds[0].clip = (AudioClip) Resources.Load("Sounds/Challenges/Level_Completed");
		sounds[1].clip = (AudioClip) Resources.Load("Sounds/Challenges/Challenge_Completed");

		SetAudioMixers(sounds, "Challenges", "Character");
	}
	#endregion
	
	private IEnumerator ChangeViewToResults()
	{
		// Waits the same display time as CallNextScene before replacing the level view with the
		// results.
		yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
		
		if (UIViewsController.instance != null) 
			UIViewsController.instance.ShowButtonsExit(false);
		
		if (ChallengeController.instance != null)
		{
            ChallengeController.instance.challengeInfoPlayed.SetCompleted();
			DataController.instance.ANA.LogActivityCompleted(ChallengeController.instance.challengePlayed);
		}
		
		// The level view is removed before the results are shown, since DestroyOldView also
		// destroys the companion and the radial bar.
		DestroyOldView();
		DisplayNewView();
	}
	
	private IEnumerator HaveNewRecord()
	{	
		if (ChallengeController.instance != null)
		{			
			// On the first play the current time just becomes the stored time and no record is
			// counted; later plays go through CompareTimes.
			if (!ChallengeController.instance.challengeData.playedFirtsTime) 
			{
				ChallengeController.instance.challengeData.playedFirtsTime = true;
				
				ChallengeController.instance.SetTimeChallengeData();
				
				haveNewRecord = false;
			}
			else
			{
				CompareTimes();
			}
			
			if (haveNewRecord)
			{
				// The challenge clip in sounds[1] is replaced by the new-record voice, so
				// AddAudioEffect must already have filled sounds.
				sounds[1].clip = GetAudioClip("Companion/New_Record", "ALL");
				
				CoinsController.instance.SetBonusCoinsChallenge();
				ChallengeController.instance.SetTimeChallengeData();
				
				// Luego de la comparacion, se bloquean los botones
				buttonReset.GetComponent<Button>().enabled = false;
				buttonExit.GetComponent<Button>().enabled = false;			
			
				yield return new WaitForSeconds(2);
			
				sounds[1].Play();
				
				newRecordBar.SetActive(true);	
				newRecordRing.SetActive(true);
				
				// The ring and bar stay visible for 4 seconds before this canvas is hidden and the
				// treasure canvas takes over.
				yield return new WaitForSeconds(4);
				
				//Mostrar Pop Up para que el niño decida si abrir o no el cofre
				GetComponent<Canvas>().enabled = false;
				
				ct = Instantiate(canvasTreasure);
				
				if(fromScene)
					WelveLorCanvas.SetRenderCameraToCanvas(ct, GameObject.Find("CameraChallengeLevelCompletedWin3D"));	
				else
					WelveLorCanvas.SetRenderCameraToCanvas(ct, GameObject.Find("CameraChallengeLevelCompletedWin3D(Clone)"));
			}
		}
	}
	
	/// <summary>
	/// A record needs fewer minutes, or the same minutes and fewer seconds; e.g. against a best of
	/// 2:30, a time of 2:15 or 1:59 counts and 2:30 does not.
	/// </summary>
	private void CompareTimes()
	{
		needWaitToContinueChallenge = false;
		
		bool sameMinutes = false;
		
		if (ChallengeController.instance.timePlayingInMinutes <= ChallengeController.instance.challengeData.bestTimeMinutes)
		{			
			if (ChallengeController.instance.timePlayingInMinutes == ChallengeController.instance.challengeData.bestTimeMinutes)
			{
				sameMinutes = true;
			}
			else
			{
				sameMinutes = false;
			}
			
			if (sameMinutes)
			{
				if (ChallengeController.instance.timePlayingInSeconds < ChallengeController.instance.challengeData.bestTimeSeconds)
				{
					haveNewRecord = true;
				}
				else
				{
					haveNewRecord = false;
				}
			}
			else
			{
				haveNewRecord = true;
			}
			
		}
		else
		{
			haveNewRecord = false;
		}
		
		if (haveNewRecord)
		{
			needWaitToContinueChallenge = true;
		}
		
		Debug.Log("<challenge><time><module> = CompareTimes() " + haveNewRecord.ToString() + " " + needWaitToContinueChallenge.ToString());
	}
		
	public void OpenChest()
	{
		Destroy(ct);
		
		StartCoroutine(UIEfects.FadeIn(canvasGroupResultView));
		
		GetComponent<Canvas>().enabled = true;
		buttonReset.GetComponent<Button>().enabled = true;
		buttonExit.GetComponent<Button>().enabled = true;
				
		// The sum is shown only after a record, because only then was a time bonus added to the
		// coins.
		if (haveNewRecord)
		{
			// Shows the sum, e.g. 10 won + 5 bonus gives "10 + 5 = 15" (coinsWon already holds the bonus, SetBonusCoinsChallenge).
			int coinsAdd = CoinsController.instance.coinsWon;
			
			textCube.GetComponent<Text>().text = (coinsAdd - CoinsController.instance.coinsBonusTime) + " + " + CoinsController.instance.coinsBonusTime + " = " + coinsAdd;
				
			if (needWaitToContinueChallenge) 
			{
				continueChallenge.module.barModule.RunTime();
				needWaitToContinueChallenge = false;
			}
		}
	}
	
	private void DisplayNewView()
	{					
		Debug.Log ("<ui> DisplayNewView()");
		ChallengeController.instance.challengeFinished = true;
		
		SetBackgroundImageChallenge(backgroudIconChallengeFinish);
		
		if (CoinsController.instance != null)
		{
			textCube.GetComponent<Text>().text = CoinsController.instance.coinsWon.ToString();
		}

		if(ChallengeController.instance != null)
		{
			string time;

			// The suffix follows the current play's minutes and is reused for the old best time;
			// e.g. 0 minutes and 45 seconds gives "00:45 s".
			if (ChallengeController.instance.timePlayingInMinutes <= 0)
			{
				time = " s";
			}
			else
			{
				time = " m";
			}

			testTimesNew.GetComponent<Text>().text = ChallengeController.instance.timePlayingInMinutes.ToString("00") + ":" + ChallengeController.instance.timePlayingInSeconds.ToString("00") + time;

			// This check runs before HaveNewRecord is started below, so on a first play the
			// old-time text is hidden before the flag is set.
			if(!ChallengeController.instance.challengeData.playedFirtsTime) 
			{
						
				textTimesOld.SetActive(false);
			}
			else 
			{
				textTimesOld.GetComponent<Text>().text = ChallengeController.instance.challengeData.bestTimeMinutes.ToString("00") + ":" + ChallengeController.instance.challengeData.bestTimeSeconds.ToString("00") + time;
				textTimesOld.SetActive(true);
			}			
		}
		
		StartCoroutine(UIEfects.FadeIn(canvasGroupResultView));
		
		backTransparence.SetActive(true);
		bannerCongratulation.SetActive(true);
		contCirclesInfoCenter.SetActive(true);
		contButtonsBottom.SetActive(true);		
		
		//-
		StartCoroutine(HaveNewRecord());	
		
		//Crear la barra de continue
		if (UIContinueChallenge.DisplayModuleChallenge())
		{
			//Se activa el reloj de continue desde aqui porque si se activa desde
			//el ResizeView (donde le pertenece) daria error, ya que es necesario que 
			//el modulo barra esté activo
			//Primero que todo, se resize el reloj continue
			continueChallenge.module.barModule.SetSizeUI();
		
			//Luego se hace ue aparezca continue
			rectContinueChallenge.gameObject.SetActive(true);
			
			// On a new record the timer waits until OpenChest starts it after the treasure closes.
			if (!needWaitToContinueChallenge)
				continueChallenge.module.barModule.RunTime();
		}
		
		UIContinueChallenge.hideByProblem = false;
	}
	
	private void DestroyOldView()
	{		
		// Clears the elements of the level view that the results view does not use.
		Destroy(companion3D);
		Destroy(contButtonsTop);
		Destroy(contButtonsTopLeft);
		Destroy(radialPogressBar);
	}
	
	public void ExitChallenge()
	{
		GetComponent<Canvas>().enabled = false;
		
		// The level bar is reset only for the scene-based view.
		if (fromScene)
		{
			ChallengeController.instance.progressBar.ResetLevelBar();
		}
		
		CloseChallenge(false);
	}
	
	public void ResetChallenge()
	{
		Debug.Log("<challenge> = ResetChallenge()");
		
		// Order matters here: timer, challenge info and bars are reset and the finished flags
		// cleared before the data is saved, the coins cleared and the scene reloaded.
		LevelManager.usedLevelManager = false;
		
		ChallengeController.instance.ResetTimer();
		
		StartCoroutine(ChallengeController.instance.ProcessInfoChallenge());
		if(fromScene)
		{
			ChallengeController.instance.progressBar.ResetLevelBar();
		}
		
		if (ChallengeController.instance.levelBarUsed)
		{
			ChallengeController.instance.leverBar.InitializeLeverBar();
			ChallengeController.instance.levelBarUsed = false;
			ChallengeController.instance.finishChallenge = false;
		}
		
		ChallengeController.instance.challengeFinished = false;
		
		// Limpiar los coins que se han ganado en el completed
		ChallengeController.instance.SaveNewChallengeData();
		CoinsController.instance.Clear();
		ChallengeController.instance.LoadChallengeScene(false);
        // A new played-challenge record is created for the current child, so the replay is logged
        // on its own.
        ChallengeController.instance.challengeInfoPlayed = new ElvoNix.WelveLorLog_CHALLENGE_PLAYED(ChildrensController.instance.childPlaying.id, ChallengeController.instance.challengePlayed);
	}
}
