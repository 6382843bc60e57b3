/*
 * Runs a level-based word game: an image is shown with its sound and the child picks the matching
 * word among text cards. Start enables best-fit text, prepares asset lookup and groups the
 * inspector options by level. NewLevel picks the level's questions and plays the instruction, and
 * NewGame deals one round with cards[0] holding the answer. Taps come back through
 * OnFirstTouchCard and OnSecondTouchCard, which count correct answers in optionsLeft and move to
 * the next round or level.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class Challenge_LIN_VIS_Select_Words_J_1 : Challenge {

	public string slug = "LIN_VIS_Select_Words_J_1";
	public string instructionText = "Observa la imagen y selecciona la palabra que corresponde";
	public string instructionClipName = "LIN_VIS_Select_Words_J_1_Instruction";

	/// <summary>
	/// Correct answers needed per level; its length is the number of levels, and Start groups
	/// options into that many levels by their level field.
	/// </summary>
	public int[] optionsPerLevel = new int[3] {2, 2, 2};

	private string UNAME_AC = "UAC_SEWJ1";
	private string STATIC_OPT = "STATIC_OPT";

	[System.Serializable]
	public struct Option {
		public string spriteId;
		public string soundId;
		public string text;
		public bool use;
		public int level;
	}

	public Option[] options;
	/// <summary>
	/// The current level's options whose use flag is set, shuffled and asked in turn, while every
	/// option of the level can serve as a distractor.
	/// </summary>
	Option[] questions;

	protected VFS vfs;

	public ChallengeCard[] cards;
	public Text[] cardTexts;
	public Image image;
	public AudioSource audioSource;

	AudioClip introClip;

	int questionIndex;
	int fontSize;

	int levelIndex;
	Option[][] levelOptions;

	/// <summary>
	/// Gives all card texts one common size. Each is first allowed up to the original font size;
	/// after a frame, once best fit has run, all are capped at the smallest size used. With sizes
	/// 40, 32 and 36, all three show at 32.
	/// </summary>
	IEnumerator BestFit () {
		foreach (var c in cardTexts)
			c.resizeTextMaxSize = fontSize;
		
		yield return null;
		int min = cardTexts [0].cachedTextGenerator.fontSizeUsedForBestFit;
		foreach (var c in cardTexts)
			if (c.cachedTextGenerator.fontSizeUsedForBestFit < min)
				min = c.cachedTextGenerator.fontSizeUsedForBestFit;
		foreach (var c in cardTexts)
			c.resizeTextMaxSize = min;
	}
	void NewGame () {
		foreach (var c in cards)
			c.checkmark.SetActive (false);

		// Swapping both arrays at the same indices keeps each card paired with its text while
		// changing which card becomes cards[0].
		for (int i = 0; i < cards.Length; i++) {
			int a = UnityEngine.Random.Range(0, cards.Length);
			int b = UnityEngine.Random.Range(0, cards.Length);
			MathUtils.Swap (ref cards [a], ref cards [b]);
			MathUtils.Swap (ref cardTexts [a], ref cardTexts [b]);
		}

		// Questions are taken in shuffled order and wrap around when a level has more rounds than
		// questions.
		var question = questions [(questionIndex++) % questions.Length];

		image.GetComponent<AudioSource> ().clip =
			cards [0].GetComponent<AudioSource> ().clip = vfs.Get<AudioClip> (question.soundId);
		// Card 0 is the correct one and is identified by its sound id.
		// The cards ask for confirmation (the last argument), as this class takes taps only through
		// OnFirstTouchCard/OnSecondTouchCard, as the RR words' cards do.
		cards [0].Set (gameObject, question.soundId, (Sprite)null, true, false, true);
		cardTexts [0].text = question.text;

		options.Shuffle ();
		int j = 0;
		// j skips the option sharing the question's sound id, so the answer isn't dealt twice; the
		// level needs at least cards.Length options, the question included.
		for (int i = 1; i < cards.Length; i++) {
			if (options [j].soundId == question.soundId)
				j++;
			cards [i].GetComponent<AudioSource> ().clip = vfs.Get<AudioClip> (options [j].soundId);
			cards [i].Set (gameObject, options [j].soundId, (Sprite)null, false, false, true);
			cardTexts [i].text = options [j].text;
			j++;
		}

		image.sprite = vfs.Get<Sprite> (question.spriteId);

		StartCoroutine (BestFit ());
	}

	ChallengeCard lastCard;

	void OnFirstTouchCard (ChallengeCard card) {
		if (lastCard)
			lastCard.ResetTween ();
		lastCard = card;

		card.GetComponent<AudioSource> ().Play ();
	}

	public AudioSource rightAudio;
	public AudioSource wrongAudio;

	IEnumerator OnSecondTouchCard (ChallengeCard card) {
		if (card.IsCorrect ()) {
			// Results are reported under the fixed STATIC_OPT and UNAME_AC keys, whatever the
			// question was.
			ChallengeController.instance.SetOptionInCard (this.STATIC_OPT, true, this.UNAME_AC);

			card.AnimateCorrect ();
			rightAudio.Play ();
			ChallengeController.instance.leverBar.IncreaseLevelBar ();

			audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation (false);
			audioSource.PlayDelayed (rightAudio.clip.length + .3f);
			yield return new WaitForSeconds (1);
			optionsLeft--;
			// After the last level the challenge is finished; otherwise a completion animation
			// runs and NewLevel deals the next level.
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
					NewLevel ();
				}
			} else
				NewGame ();
		} else {
			ChallengeController.instance.SetOptionInCard (this.STATIC_OPT, false, this.UNAME_AC);

			card.AnimateIncorrect ();
			wrongAudio.Play ();
			yield return new WaitForSeconds (1);
			// A wrong answer keeps the same round and replays the instruction.
			audioSource.clip = introClip;
			audioSource.Play ();
		}
	}

	void NewLevel () {
		ChallengeController.instance.ShowUICanvas ();

		optionsLeft = optionsPerLevel [levelIndex];
		options = levelOptions [levelIndex];
		// Restarting at zero makes each level begin at its first shuffled question.
		questionIndex = 0;
		questions = options.Where ((Option o) =>  o.use).ToArray ();
		questions.Shuffle ();

		PlayInstr ();
		NewGame ();
	}

	int optionsLeft;

	void PlayInstr () {
		UIViewsController.instance.companionMsg.SetLinesByLeght(instructionText);
		UIViewsController.instance.companionMsg.ShowMessage(0);
		audioSource.clip = introClip;
		audioSource.Play ();
	}

	void Start () {
		vfs = new VFS ();

		// The Text's original size is kept as the upper bound that BestFit restores before each
		// round.
		fontSize = cardTexts [0].fontSize;
		foreach (var c in cardTexts)
			c.resizeTextForBestFit = true;
		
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
		}

		introClip = vfs.Get<AudioClip> (instructionClipName);

		UIViewsController.instance.companionMsg.SetBannerBlueColours();
		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo(
			optionsPerLevel.MapArray ((int l, int i) => new NorriRex.Level (i, l)), 0, false
		);

		// levelOptions[l] holds the options whose level field equals l; an option with a level
		// outside 0 to optionsPerLevel.Length-1 is never used.
		levelOptions = optionsPerLevel.Select ((int oc, int l) => options.Where ((Option o) => {
			return o.level == l;
		}).ToArray ().Mess ()).ToArray ();

		NewLevel ();
	}
}
