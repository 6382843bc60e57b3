/*
 * Runs a five-round task: hear the final letter of a shown word, then pick the card whose word
 * ends the same way. Start builds a table of object ids to words, chosen by region, and shuffles
 * its keys into optionsQueue. It also sets asset lookup paths and loads two instruction clips.
 * Each NewOption call takes two ids from the queue: one shown as a 3D object with its word split
 * before the last letter, and one shown on the correct card next to a distractor.
 * runningInstruction blocks input while a round's audio is running. Each correct answer counts
 * down remainingOptions, and reaching zero starts EndChallenge.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Final_Consonant_Sound_1 : Challenge
{
	public Image imageA;
	public Image imageB;
	public Image refImage;

	public WordSyllabeView syllabeView;

	public ChallengeCard2 card0;
	public ChallengeCard2 card1;
	public Transform object3dContainer;
	AudioClip instruction0Clip;
	AudioClip instruction1Clip;
	GameObject cardsContainer;

	#region references
	public AudioSource audioSource;
	public Text text2;
	#endregion
	
	/// <summary>
	/// Maps an object id to a different audio clip name; only the non-Chile set has an entry.
	/// </summary>
	Dictionary<string, string> audioRepl = new Dictionary<string, string>();

	Dictionary<string, string> correctObjects;

	bool flip;
	/// <summary>
	/// Distractor ids, shuffled at start and again each time the queue wraps; a round uses index
	/// optionId modulo the length.
	/// </summary>
	string[] incorrectObjects = { "bee", "boat", "bottle", "banana", "bear", "ant" };
	VFS imagesVfs;
	VFS prefabVfs;
	VFS audioVfs;
	VFS vfs;

	GameObject currentObject3d;

	#region card logic
	int remainingOptions;
	/// <summary>
	/// The number of correct answers needed, used both for the level bar and for the countdown in
	/// remainingOptions.
	/// </summary>
	const int totalOptions = 5;
	string[] optionsQueue;
	int optionId;
	#endregion
	/// <summary>
	/// True while NewOption plays its instructions and after the final answer. While set, clicks,
	/// replay and instruction replay do nothing.
	/// </summary>
	bool runningInstruction;

	string currentOptionId;

	void OnTouchCorrectCard(string id)
	{
		OnOptionClicked(true);
	}

	void OnTouchIncorrectCard(string id)
	{
		OnOptionClicked(false);
	}

	/// <summary>
	/// Waits for the congratulation clip to end, then marks the challenge finished and shows level
	/// 1 as completed.
	/// </summary>
	IEnumerator EndChallenge(float wait)
	{
		yield return new WaitForSeconds(wait);
		ChallengeController.instance.finishChallenge = true;
		ChallengeController.instance.HideUICanvas();
		ChallengeController.instance.HideProgressBar();
		UIViewsController.instance.companionMsg.HideMessageNow();
		SetCameraElements3DInLevelCompleted(1, GetComponent<Canvas>());
		yield return new WaitForSeconds(timeShowLevelCompleted);
		FinishLevelCompleted(GetComponent<Canvas>(), 1);
	}

	public AudioSource wrongAudio;

	public AudioSource rightAudio;

	/// <summary>
	/// A wrong answer only records the miss and plays feedback; the round stays open until the
	/// right card is picked.
	/// </summary>
	void OnOptionClicked(bool correct)
	{
		if (runningInstruction)
			return;

		if (correct)
		{
			ChallengeController.instance.SetOptionInCard(currentOptionId, true, "UAC_LISFCR");
			rightAudio.Play();

			// After NewOption's random swap, card0 always holds the correct card, so its
			// AudioSource speaks the correct word.
			card0.GetComponent<AudioSource>().PlayDelayed(0.2f);

			optionId++;
			remainingOptions--;

			audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation();
			audioSource.PlayDelayed(1.2f);

			ChallengeController.instance.leverBar.IncreaseLevelBar();

			// With totalOptions 5, the fifth correct answer ends the challenge instead of starting
			// a new round.
			if (remainingOptions == 0)
			{
				runningInstruction = true;
				StartCoroutine(EndChallenge(audioSource.clip.length + 2));
				return;
			}

			StartCoroutine(NewOption(audioSource.clip.length + 2));
		}
		else
		{
			ChallengeController.instance.SetOptionInCard(currentOptionId, false, "UAC_LISFCR");
			wrongAudio.Play();
			card1.GetComponent<AudioSource>().PlayDelayed(0.2f);
		}
	}

	public void OnImageAClick()
	{
		OnOptionClicked(flip);
	}

	public void OnImageBClick()
	{
		OnOptionClicked(!flip);
	}


	public void ReplayWord()
	{
		if (runningInstruction)
			return;

		syllabeView.PlayLastLetter();
	}

	public void OnInstruction2Click()
	{
		if (runningInstruction)
			return;
		audioSource.clip = instruction1Clip;
		audioSource.Play();
	}

	public void OnWordClick()
	{
		if (playingSyllables)
			return;
		StartCoroutine(PlaySyllables());
	}

	bool playingSyllables;

	/// <summary>
	/// The flag keeps OnWordClick from starting a second playback while one is running.
	/// </summary>
	IEnumerator PlaySyllables()
	{
		playingSyllables = true;
		yield return syllabeView.PlayLastLetter();
		playingSyllables = false;
	}

	IEnumerator NewOption(float wait = 0)
	{
		// Set first, so no input is accepted while the old round is torn down and the new one is
		// introduced.
		runningInstruction = true;
		yield return new WaitForSeconds(wait);
		text2.gameObject.SetActive(false);
		syllabeView.gameObject.SetActive(false);
		card0.Reset();
		card1.Reset();
		card0.gameObject.SetActive(false);
		card1.gameObject.SetActive(false);
		if (currentObject3d != null)
			Destroy(currentObject3d);

		// Each round uses two queue entries. With 6 ids, optionId 0–2 uses pairs (0,1), (2,3) and
		// (4,5); at optionId 3 the check 7 >= 6 reshuffles and starts again at 0.
		if (optionId * 2 + 1 >= optionsQueue.Length)
		{
			MathUtils.Shuffle(optionsQueue);
			MathUtils.Shuffle(incorrectObjects);
			optionId = 0;
		}

		// correctId2 is the word the child hears and sees; correctId1 is the card answer with the
		// same final letter.
		string correctId2 = optionsQueue[(optionId * 2 + 0) % optionsQueue.Length];
		string correctId1 = optionsQueue[(optionId * 2 + 1) % optionsQueue.Length];
		string incorrectObj = incorrectObjects[optionId % incorrectObjects.Length];
		string syllableText = correctObjects[correctId2];

		currentObject3d = Instantiate(prefabVfs.Get<GameObject>(correctId2), object3dContainer);
		MathUtils.FixObjectIntoSphere(currentObject3d);
		// Splits the word before its last character, e.g. "Flor" becomes "FLO" and "R", so the
		// view can play the final letter on its own.
		syllabeView.SetWord(new string[] { syllableText.Substring(0, syllableText.Length - 1).ToUpper(), syllableText[syllableText.Length - 1].ToString().ToUpper() }, new AudioClip[] { GetAudio(correctId2) });

		// Swapping the two fields moves the correct answer to a random card object; from here on
		// card0 means the correct card, not a fixed position.
		if (Random.value > 0.5f)
			MathUtils.Swap(ref card0, ref card1);

		currentOptionId = correctId1;
		card0.Set(gameObject, correctId1, imagesVfs.Get<Sprite>(correctId1 + "_1"), true);
		card1.Set(gameObject, incorrectObj, imagesVfs.Get<Sprite>(incorrectObj + "_1"));
		card0.GetComponent<AudioSource>().clip = GetAudio(correctId1);
		card1.GetComponent<AudioSource>().clip = GetAudio(incorrectObj);
		audioSource.clip = instruction0Clip;
		audioSource.Play();
		// Steps run in order: instruction 0, the word, instruction 1, the cards, then each card's
		// word. Each step waits for its clip's length.
		yield return new WaitForSeconds(audioSource.clip.length);
		syllabeView.gameObject.SetActive(true);
		yield return PlaySyllables();

		text2.gameObject.SetActive(true);
		audioSource.clip = instruction1Clip;
		audioSource.Play();

		yield return new WaitForSeconds(audioSource.clip.length);

		card0.gameObject.SetActive(true);
		card1.gameObject.SetActive(true);

		AudioClip correctClip = GetAudio(correctId1);
		AudioClip incorrectCllip = GetAudio(incorrectObj);

		audioSource.PlayOneShot(correctClip);
		yield return new WaitForSeconds(correctClip.length);
		audioSource.PlayOneShot(incorrectCllip);
		yield return new WaitForSeconds(incorrectCllip.length);
		// Input opens only after both card words have been spoken.
		runningInstruction = false;
	}

	void Start()
	{
		complexity = TypeComplexity.Moderate;

		prefabVfs = new VFS();
		imagesVfs = new VFS();
		audioVfs = new VFS();
		vfs = new VFS();

		// The region decides the word table; its keys must name prefabs, card sprites with an "_1"
		// suffix and audio clips.
		if (DataController.instance.FromChile())
		{
			// * Chilean version
			correctObjects = new Dictionary<string, string>
			{
				{ "screwdriver", "Atornillador" },
				{ "caramel_cookie", "Alfajor" },
				{ "pin", "Alfiler" },
				{ "runner", "Corredor" },
				{ "actor", "Actor" },
				{ "burning_pain", "Ardor" }
			};
		}
		else
		{
			correctObjects = new Dictionary<string, string>
			{
				{ "screwdriver", "Desarmador" },
				{ "grater", "Rallador" },
				{ "pin", "Alfiler" },
				{ "runner", "Corredor" },
				{ "fork", "Tenedor" },
				{ "flower", "Flor" },
			};
			audioRepl = new Dictionary<string, string>
			{
				{ "screwdriver", "screwdriver_3" }
			};
		}

		MathUtils.Shuffle(incorrectObjects);
		// The queue holds object ids, the dictionary keys; the words they map to are only used to
		// build the split display.
		optionsQueue = correctObjects.Keys.ToArray();
		MathUtils.Shuffle(optionsQueue);

		// With an asset bundle manager, paths are bundle-relative; otherwise they point into the
		// local AssetBundle folder.
		if (ABManager.GetInstance() != null)
		{
			vfs.useAB = true;
			imagesVfs.useAB = true;
			audioVfs.useAB = true;
			prefabVfs.useAB = true;

			prefabVfs.AddLocation("/Prefabs/Experiences/");
			prefabVfs.AddLocation("/Objects/");

			imagesVfs.AddLocation("/Objects Cards/");
			imagesVfs.AddLocation("/Cards/");

			vfs.AddLocation("/" + DataController.lang + "/Sounds/Instructions/");

			audioVfs.AddLocation("/Objects Names/" + DataController.lang + "/");
			audioVfs.AddLocation("/" + DataController.lang + "/Sounds/");
		}
		else
		{
			prefabVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Final_Consonant_Sound_1/Prefabs/Experiences/");
			prefabVfs.AddLocation("AssetBundle/Objects/");

			imagesVfs.AddLocation("AssetBundle/Objects Cards/");
			imagesVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Final_Consonant_Sound_1/Cards/");

			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Final_Consonant_Sound_1/" + DataController.lang + "/Sounds/Instructions/");

			audioVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang + "/");
			audioVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Final_Consonant_Sound_1/" + DataController.lang + "/Sounds/");
			
			audioVfs.AddLocation("AssetBundle/Sounds Teacher/Experiences/" + DataController.lang + "/");
		}

		instruction0Clip = vfs.Get<AudioClip>("LIN_VIS_Final_Consonant_Sound_1_instruction_0");
		instruction1Clip = vfs.Get<AudioClip>("LIN_VIS_Final_Consonant_Sound_1_instruction_1");


		ChallengeController.instance.ShowUICanvas();

		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();

		ChallengeController.instance.leverBar.SetLevelInfo(new NorriRex.Level[] { new NorriRex.Level(1, totalOptions) });

		remainingOptions = totalOptions;

		UIViewsController.instance.companionMsg.SetLinesByLeght("Escucha el sonido final de la siguiente palabra…");
		UIViewsController.instance.companionMsg.ShowMessage(0);

		StartCoroutine(NewOption());
	}

	/// <summary>
	/// Swaps in a replacement clip name when one is mapped, e.g. "screwdriver" loads
	/// "screwdriver_3" in the non-Chile set.
	/// </summary>
	AudioClip GetAudio(string id)
	{
		if (audioRepl.ContainsKey(id))
			id = audioRepl[id];

		return audioVfs.Get<AudioClip>(id);
	}

	void Update()
	{
		
	}
}
