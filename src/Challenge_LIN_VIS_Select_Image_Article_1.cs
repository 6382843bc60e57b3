/*
 * Runs a level-based picking game: a set's name is shown and given its clip, and the child must
 * choose the card drawn from that set over cards drawn from another set. Start builds shuffled
 * playing sets from optionSets and a shuffled order of sets, prepares asset lookup and opens the
 * first level. NewLevel starts NewGame, which deals one round into the level's container. Card
 * taps come back through OnFirstTouchCard (preview) and OnSecondTouchCard (answer), which advance
 * rounds and levels through the shared optionsLeft, levelIndex and setId counters, while busy
 * drops taps during setup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using NorriRex;
using System.Linq;
using System;
using System.Collections;
using System.Linq.Expressions;

public class Challenge_LIN_VIS_Select_Image_Article_1 : Challenge {

	public string slug = "LIN_VIS_Select_Image_Article_1";
	public string instructionText = "Selecciona el elemento según el  artículo que le corresponda";
	public string instructionClipName = "LIN_VIS_Select_Image_Article_Instruction";

	/// <summary>
	/// Correct answers needed in each level; its length is the level count, and Start sizes
	/// setSequence from it.
	/// </summary>
	int[] optionsPerLevel = new int[3] {3, 3, 3};

	private string UNAME_AC = "";
	private string FIRST_PART_AC = "";

	/// <summary>
	/// Order in which playing sets are asked, one entry per round of every level; NewGame reads it
	/// through setId.
	/// </summary>
	List<int> setSequence = new List<int> ();
	public StaticGridLayout optionsContainer;
	public ChallengeCard cardPrefab;
	public AudioSource audioSource;
	int levelIndex;

	int optionIndex;
	public bool playSequence;
	public Transform[] containersPerLevel;

	public Text text;
	public OptionSet[] optionSets;

	AudioClip introClip;
	int setId;

	struct Option {
		public string sprite;
		public string sound;

		public Option (string sprite, string sound) {
			this.sprite = sprite;
			this.sound = sound;
		}
	}
	/// <summary>
	/// Runtime copy of an OptionSet with its options shuffled once, plus a cursor naming the option
	/// that is correct the next time this set is asked.
	/// </summary>
	class OptionSetP {
		public int optionIndex;
		public Option[] options;
		public string name;

		public OptionSetP (string[] options, string[] optionSounds, string name) {
			this.options = new Option[options.Length];
			for (int i = 0; i < options.Length; i++)
				this.options[i] = new Option (options [i], optionSounds [i]);
			this.options.Shuffle ();
			this.name = name;
		}
	}

	[System.Serializable]
	public struct OptionSet {
		public string name;
		public string[] options;
		public string[] optionSounds;
	}

	protected VFS vfs;
	OptionSetP[] playingSets;

	ChallengeCard lastCard;

	/// <summary>
	/// Preview tap: ignored while a round is being set up; otherwise the previous card's tween is
	/// reset before this card is remembered and its sound plays.
	/// </summary>
	void OnFirstTouchCard (ChallengeCard card) {
		if (busy)
			return;

		if (lastCard)
			lastCard.ResetTween ();
		lastCard = card;

		card.GetComponent<AudioSource> ().Play ();
	}

	void SetACBySlug(){
		switch(this.slug){
		case "LIN_VIS_Select_Image_Article_1":
			this.FIRST_PART_AC = "UAC_SAID1";
			break;
		case "LIN_VIS_Select_Image_Article_2":
			this.FIRST_PART_AC = "UAC_SAID2";
			break;
		}
	}

	IEnumerator OnSecondTouchCard (ChallengeCard card) {
		if (busy)
			yield break;
		this.SetACBySlug ();

		// The report key joins the slug prefix with the set's name in upper case; a set named x
		// under slug _1 gives UAC_SAID1X.
		this.UNAME_AC = this.FIRST_PART_AC + this.currentOptions.name.ToUpper ();
		Debug.Log ("<challenge> OnSecondTouchCard() " + this.UNAME_AC+" "+this.correcOption);

		if (card.IsCorrect ()) {
			ChallengeController.instance.SetOptionInCard (this.correcOption, true, this.UNAME_AC);
			card.AnimateCorrect ();
			rightAudio.Play ();
			ChallengeController.instance.leverBar.IncreaseLevelBar ();

			audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation (false);
			// The congratulation starts 0.3 s after the right-answer sound ends, so the two don't
			// overlap.
			audioSource.PlayDelayed (rightAudio.clip.length + .3f);
			yield return new WaitForSeconds (1);

			// The level ends when optionsLeft, set by NewLevel, reaches zero; otherwise the next
			// round of the same level starts without the intro.
			optionsLeft--;
			if (optionsLeft == 0) {
				levelIndex++;
				if (levelIndex == optionsPerLevel.Length) {
					ChallengeController.instance.finishChallenge = true;
					ChallengeController.instance.HideUICanvas ();
					ChallengeController.instance.HideProgressBar ();
					UIViewsController.instance.companionMsg.HideMessageNow();
					SetCameraElements3DInLevelCompleted (optionsPerLevel.Length, GetComponent<Canvas> ());
					yield return new WaitForSeconds (timeShowLevelCompleted);
					FinishLevelCompleted (GetComponent<Canvas> (), optionsPerLevel.Length);
				} else {
					UIViewsController.instance.companionMsg.HideMessageNow ();

					yield return StartCoroutine (LevelCompletedAnimation (GetComponent<Canvas> (), levelIndex));
					// levelIndex was already advanced, so levelIndex - 1 is the finished level's
					// container, hidden before NewLevel shows the next.
					containersPerLevel[levelIndex - 1].gameObject.SetActive (false);
					NewLevel ();
				}
			} else
				StartCoroutine (NewGame (false));
		} else {
			ChallengeController.instance.SetOptionInCard (this.correcOption, false, this.UNAME_AC);

			card.AnimateIncorrect ();
			wrongAudio.Play ();
			yield return new WaitForSeconds (1);

			// A wrong answer keeps the same cards and replays the instruction; the round is not
			// counted.
			audioSource.clip = introClip;
			audioSource.Play();
		}
	}

	void NewLevel () {
		ChallengeController.instance.ShowUICanvas ();
		containersPerLevel [levelIndex].gameObject.SetActive (true);

		optionsLeft = optionsPerLevel [levelIndex];
		StartCoroutine (NewGame (true));
	}

	public AudioSource rightAudio;
	public AudioSource wrongAudio;

	int optionsLeft;

	bool busy;

	string currentArticle;
	string currentOption;
	OptionSetP currentOptions;
	string correcOption;

	/// <summary>
	/// Sets up one round; busy stays true until every card is filled and any sequence playback
	/// ends.
	/// </summary>
	IEnumerator NewGame (bool playIntro = false) {
		busy = true;
		var cards = containersPerLevel [levelIndex].GetComponentsInChildren<ChallengeCard>();
		int setIndex = setSequence [setId++];
		var set = playingSets[setIndex];
		this.currentOptions = playingSets [setIndex];
		Debug.Log ("<challenge> NewGame() " + set.name + " " + set.options.Length);

		// cards[0] always gets the correct option, so shuffling the array puts the answer at a
		// random place in the container.
		cards.Shuffle ();
		text.text = set.name;
		text.GetComponent<AudioSource> ().clip = vfs.Get<AudioClip> (set.name);
		containersPerLevel [levelIndex].gameObject.SetActive (false);
		if (playIntro) {
			UIViewsController.instance.companionMsg.SetLinesByLeght(instructionText);
			UIViewsController.instance.companionMsg.ShowMessage(0);
			audioSource.clip = introClip;

			audioSource.Play ();
			yield return new WaitForSeconds (audioSource.clip.length);
		}

		this.currentArticle = set.name;
		text.GetComponent<InteractiveElement> ().OnTouch ();
		yield return new WaitForSeconds (1);
		containersPerLevel [levelIndex].gameObject.SetActive (true);
		foreach (var c in cards)
			c.checkmark.SetActive (false);

		cards[0].Set (
			gameObject, set.options[set.optionIndex].sprite, vfs.Get <Sprite>(set.options [set.optionIndex].sprite + "_1"), 
			true, false, true
		);

		cards [0].GetComponent<AudioSource> ().clip = vfs.Get<AudioClip>(set.options [set.optionIndex].sound);
		this.correcOption = set.options [set.optionIndex].sprite;

		this.currentOption = set.options [set.optionIndex].sprite;

		// Distractors come from another set: int Random.Range excludes its upper bound, so the
		// offset runs 1 to Length-1. With 3 sets and setIndex 2, an offset of 2 gives (2+2)%3 = 1.
		// That set needs at least cards.Length-1 options.
		int ns = (setIndex + UnityEngine.Random.Range (1, playingSets.Length)) % playingSets.Length;
		var options = playingSets [ns].options.ToArray ();
		options.Shuffle ();

		for (int i = 1; i < cards.Length; i++) {
			var o = options [i - 1];
			cards[i].Set (gameObject, o.sprite, vfs.Get <Sprite>(o.sprite + "_1"), false, false, true);
			cards [i].GetComponent<AudioSource> ().clip = vfs.Get<AudioClip>(o.sound);
		}

		if (playSequence)
			for (int i = 0; i < containersPerLevel [levelIndex].transform.childCount; i++) {
				var a = containersPerLevel [levelIndex].transform.GetChild (i).GetComponent<AudioSource>();
				var c = containersPerLevel [levelIndex].transform.GetChild (i).GetComponent<ChallengeCard> ();
				a.Play ();
				c.Animate ();
				yield return new WaitForSeconds (a.clip.length);
			}
		
		busy = false;
		// The cursor moves only after dealing, so the next time this set is asked a different
		// option is correct, wrapping after the last.
		set.optionIndex = (set.optionIndex + 1) % set.options.Length;
	}

	void Start () {
		playingSets = optionSets.Select ((OptionSet s) => {
			return new OptionSetP (s.options, s.optionSounds, s.name);
		}).ToArray ();

		// Cycles through set indices before shuffling; 2 sets and 9 rounds give 0,1,0,1,... so
		// each set is asked about equally often.
		int z = 0;
		for (int i = 0; i < optionsPerLevel.Length; i++) {
			for (int j = 0; j < optionsPerLevel [i]; j++) {
				setSequence.Add (z++ % playingSets.Length);
			}
		}
		MathUtils.Shuffle (setSequence);
		vfs = new VFS ();

		// With an asset-bundle manager present, assets come from the bundle root and the language
		// folder; otherwise from this slug's project folders, the current language and shared
		// folders.
		if (ABManager.GetInstance () != null) {
			vfs.useAB = true;
			vfs.AddLocation ("/");
			vfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper() + "/");
		} else {
			vfs.AddLocation ("AssetBundle/Challenges/" + slug + "/");
			vfs.AddLocation ("AssetBundle/Challenges/" + slug + "/" + DataController.lang.ToString().ToUpper() + "/");
			vfs.AddLocation ("AssetBundle/Challenges/" + slug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			vfs.AddLocation ("AssetBundle/Letters/Typo 2D/Filled/");
			vfs.AddLocation ("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
			vfs.AddLocation ("AssetBundle/Sounds Teacher/Letters/" + DataController.lang.ToString().ToUpper() + "/");
			vfs.AddLocation ("AssetBundle/Sounds Teacher/Shapes/" + DataController.lang.ToString().ToUpper() + "/");
			vfs.AddLocation ("AssetBundle/Objects Cards/");
			vfs.AddLocation ("AssetBundle/Power/Power Icons/");
		}

		introClip = vfs.Get<AudioClip> (instructionClipName);

		UIViewsController.instance.companionMsg.SetBannerBlueColours();
		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo(
			optionsPerLevel.MapArray ((int l, int i) => new Level (i, l)), 0, false
		);

		NewLevel ();
	}
}
