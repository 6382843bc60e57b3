/*
 * Runs a word challenge in two phases. Level 0 spawns word bubbles from shuffled correct and
 * filler lists and hands play to the base class. Each later level shows one paragraph, and the
 * player drags across the words to select them. Start fills every paragraph word's locations
 * before base.Start runs and before the level bar or any paragraph level reads them. NewLevel
 * routes each finished selection to OnTextSelect, which marks a match and counts down wordsLeft.
 * When wordsLeft reaches zero, FinishedParagraph raises levelIndex and starts the next transition.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NorriRex;
using UnityEngine;
using LIN_VIS_Capture_Final_Syllable_1;
using TMPro;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Identify_Words_Start_Capital_Letter_1 : LIN_VIS_Capture_Final_Syllable_1.LIN_VIS_Capture_Final_Syllable_1 {
	[System.Serializable]
	public class Word {
		public string text;
		[ExperienceAudio]
		public string audioId;
		public string acOption;
		internal AudioClip audioClip;
		internal int[] locations;
	}

	[System.Serializable]
	public class Paragraph {
		[TextArea]
		public string text;
		public Word[] words;
	}

	[Header("LIGHTS")]
	public GameObject lightCamera;
	public int firstLevelWordCount = 5;
	public int firstFillerWordCount = 4;

	public Transform lookAtTransform;


	public Word[] correctWords;
	public Word[] incorrectWords;

	public Paragraph[] paragraphs;

	private AudioClip i1_level_intro;
	
	
	
	public GameObject textCanvas;
	public TMP_Selector textSelector;
	public RawImage[] textImages;
	public GameObject textStep1, textStep2;
	public int selectionThreshold = 2;

	public float letterOffset = 0.01f;

	private Paragraph currentParagraph;
	private int wordsLeft;
	private Word lastWord;
	private int mistakes;

	protected override void InitLevelBar() {
		// Level 1 has firstLevelWordCount steps. Paragraph nl becomes level nl + 2, with one step
		// per occurrence of its words. For example, two words found 3 and 1 times give 4 steps.
		ChallengeController.instance.leverBar.SetLevelInfo(new[] { new Level(1, firstLevelWordCount) }
			.Concat(paragraphs.Select((p, nl) => new Level(nl + 2, p.words.Sum(w => w.locations.Length))))
			.ToArray(), 0, false);
	}


	protected override void Start() {
		rejectEquals = false;

		challengeSlug = "LIN_VIS_Identify_Words_Start_Capital_Letter_1";
		instructionName = "LIN_VIS_Identify_Words_Start_Capital_Letter_1_intro";

		incorrectInstruction = "LIN_VIS_Identify_Words_Start_Capital_Letter_1_incorrect";

		foreach (var para in paragraphs) {
			foreach (var word in para.words) {
				// Each entry is later treated as the start character index of one occurrence in
				// the paragraph text.
				word.locations = para.text.FindAllWords(word.text);
			}
		}

		base.Start();

		foreach (var word in correctWords.Concat(incorrectWords).Concat(paragraphs.SelectMany(p => p.words))) {
			word.audioClip = soundsVfs.Get<AudioClip>(word.audioId);
		}

		i1_level_intro = soundsVfs.Get<AudioClip>("LIN_VIS_Identify_Words_Start_Capital_Letter_1_intro_2");
		i_incorrect = i0_level_intro;
	}

	protected override void AddObjects() {
		//shuffle words
		MathUtils.Mess(correctWords);
		// Shuffling means each run takes a different leading slice. Both arrays must hold at least
		// firstLevelWordCount and firstFillerWordCount entries, or the loops below index past
		// their ends.
		MathUtils.Mess(incorrectWords);

		for (int i = 0; i < firstLevelWordCount; i++) {
			AddObject(correctWords[i], true);
		}

		for (int i = 0; i < firstFillerWordCount; i++) {
			AddObject(incorrectWords[i], false);
		}
	}

	protected override void NewGame() {
		canShoot = true;
	}

	protected override void IntegrityCheck() {
		var ab = "";
		foreach (var word in correctWords.Concat(incorrectWords).Concat(paragraphs.SelectMany(p => p.words))) {
			// Only reports each word whose audio id does not resolve; nothing is removed or
			// replaced.
			if (soundsVfs.Get<AudioClip>(word.audioId) == null) {
				Debug.LogError($"<error> - Audio not found: {word.audioId}");
			}
		}

		Debug.Log($"ab: \n{ab}");
	}

	IEnumerator FinishedParagraph() {
		canShoot = false;
		
		textSelector.locked = true;
		// Waits out the clip of the word just matched before swapping to the second text panel.
		yield return new WaitForSeconds(audioSource.clip.length);
		levelIndex++;
		textStep1.SetActive(false);
		textStep2.SetActive(true);
		audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation();
		audioSource.Play();
		
		yield return new WaitForSeconds(audioSource.clip.length+1);
		UIViewsController.instance.companionMsg.HideMessageNow();
		
		textCanvas.SetActive(false);
		StartCoroutine(NextLevelTransition());
	}

	/// <summary>
	/// a and b are the selection's first and last character indices, since b is compared with the
	/// occurrence's inclusive end. A match needs an unmarked occurrence with both ends within
	/// selectionThreshold. For example, "Ana" at 10 with threshold 2 matches selection 9..13,
	/// because |9 − 10| = 1 and |12 − 13| = 1.
	/// </summary>
	void OnTextSelect(int a, int b) {
		foreach (var word in currentParagraph.words) {
			foreach (var l in word.locations) {
				if (!textSelector.Marked(l) &&
				    Mathf.Abs(a - l) <= selectionThreshold &&
				    Mathf.Abs(l + word.text.Length - 1 - b) <= selectionThreshold) {
					Debug.Log($"<ac><challenge> Correct {word.acOption} {word.audioId}");
					ChallengeController.instance.SetOptionInCard(word.audioId.ToLower(),true,word.acOption);
					lastWord = word;
					textSelector.MarkText(l, l + word.text.Length - 1);
					rightAudio.Play();
					audioSource.clip = word.audioClip;
					audioSource.Play();
					mistakes = 0;
					ChallengeController.instance.leverBar.IncreaseLevelBar();
					wordsLeft--;
					if (wordsLeft == 0) {
						StartCoroutine(FinishedParagraph());
					}

					return;
				}
			}
		}
		
		// mistakes resets on every hit and every new paragraph. From the third consecutive miss
		// on, each further miss highlights every still-unmarked occurrence again.
		mistakes++;
		if (mistakes >= 3) {
			foreach (var word in currentParagraph.words) {
				foreach (var l in word.locations) {
					if (!textSelector.Marked(l)) {
						textSelector.SetHL(l, l + word.text.Length - 1);
					}
				}
			}
		}

		wrongAudio.Play();
		Debug.Log($"<ac><challenge> Incorrect");
		// A miss is recorded against the last correctly selected word; before any hit, nothing is
		// recorded.
		if (lastWord!=null)ChallengeController.instance.SetOptionInCard(lastWord.audioId.ToLower(),false,lastWord.acOption);
	}

	protected override void NewLevel() {
		objectIndex = 0;

		// levelIndex 0 is the bubble level, and level n above 0 shows paragraphs[n - 1]. So the
		// paragraph count bounds how many text levels can run.
		if (levelIndex > 0) {
			textCanvas.SetActive(true);
			textStep1.SetActive(true);
			textStep2.SetActive(false);
			textSelector.locked = false;
			currentParagraph = paragraphs[levelIndex - 1];
			mistakes = 0;
			textSelector.SetText(currentParagraph.text);
			
			// The texture is looked up by level number, so image1 goes with the first paragraph.
			var tex = vfs.Get<Texture>($"image{levelIndex}");
			foreach (var textImage in textImages) {
				textImage.texture = tex;
			}

			textSelector.onSelectionEnd = (a, b) => {
				OnTextSelect(a, b);
			};
			// Counts occurrences rather than distinct words, so it matches the steps InitLevelBar
			// gave this level.
			wordsLeft = currentParagraph.words.Sum(w => w.locations.Length);
			ChallengeController.instance.ShowUICanvas();

			StartCoroutine(PlayInstruction(i1_level_intro));
			UIViewsController.instance.companionMsg.ShowMessage();
			gun.gameObject.SetActive(false);
		}
		else {
			StartCoroutine(PlayInstruction(i0_level_intro));
			optionsPerLevel = firstLevelWordCount;
			base.NewLevel();
		}
	}

	protected override void LoadData() {
		objectMatchings = new Dictionary<string, string>();
		// Words come from the inspector arrays, so the base class gets empty matching data.
		objectsToUse = new string[0];
	}

	/// <summary>
	/// Builds one bubble from a word. Its id and clip both come from audioId, and rightAnswer
	/// carries whether it belongs to the correct list.
	/// </summary>
	protected LIN_VIS_Capture_Final_Syllable_1.ObjectBubble AddObject(Word w, bool isCorrect) {
		GameObject newObject = Instantiate(bubblePrefab);
		ObjectBubble bubble = newObject.GetComponent<ObjectBubble>();
		TMP_Text text = bubble.GetComponentInChildren<TMP_Text>();
		text.text = w.text;
		bubble.lookAt = this.lookAtTransform;
		bubble.rotSpeed = 0;
		bubble.rightAnswer = isCorrect;
		bubble.targetPoint = targetPoint;
		bubble.clip = soundsVfs.Get<AudioClip>(w.audioId);
		bubble.ob = text.gameObject;
		bubble.id = w.audioId;
		addedObjects.Add(bubble);
		return bubble;
	}
}
