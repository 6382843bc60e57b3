/*
 * Runs a narrated, page-by-page story challenge with keyword pop-ups and end-of-chapter questions.
 * LoadStory parses a JSON script through NotSoSimpleJSON, sets up image and sound lookups, groups
 * each chapter's questions into sets, and lowercases and sorts the keywords. LoadPage renders the
 * current page, wrapping keyword occurrences in TextMeshPro link and mark tags, and starts its
 * narration. Update reveals characters as the audio advances, and LateUpdate turns clicks on
 * linked keywords into ClickWord calls. Navigation coroutines play a page-turn sound first; when a
 * chapter's pages run out, its question sets run in turn. pageIndex, chapterIndex and
 * questionSetId are shared by nearly every method.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections;
using System.Collections.Generic;    
using TMPro;
using System;

[System.Serializable]
public class Story : Challenge
{			
	/// <summary>
	/// When no ABManager instance exists, LoadStory turns testStory into idStory with ToString, so
	/// a member's name becomes the story folder in the Resources paths.
	/// </summary>
	public enum StoryName
	{
		PK_LIN_First_Day_School,
		PK_KIN_First_Olympics,
		K_VIS_Trembling_Girl,
		K_MUS_First_Instrument,
		K_NAT_Extinction_Dinosaurs,
		PK_MAT_Numbers_Cookies,
		K_INTRA_A_Day_Of_Bad_Mood,
		K_INTER_My_Pink_Skateboard,
	};
	
	/// <summary>
	/// Builds the Resources paths for scripts and title images. Random image questions also read
	/// it, upper-cased, to skip distractor images whose prefix it contains.
	/// </summary>
	public static string idStory = "PK_LIN_First_Day_School";
	
	/// <summary>
	/// Constant true, so LoadPage always runs keyword highlighting on non-title pages.
	/// </summary>
	private const bool USE_NEW_FORM = true;

	/// <summary>
	/// A page with title set is shown in titleView with an optional cover image. Its id keys the
	/// narration clip and is the fallback page image name.
	/// </summary>
	[System.Serializable]
	public class Page
	{
		public bool title;
		public string text;
		public string id;
		public string image;
	}
	[System.Serializable]
	public class Word
	{
		public List<int> parts;
		public string word;
		public string id;
		public string image;
		public bool descriptive;
	}
	/// <summary>
	/// Parsed from a JSON object whose keys become word ids and whose values become the displayed
	/// words.
	/// </summary>
	public class WordList : List<Word>, NotSoSimpleJSON.IParseable
	{
		/// <summary>
		/// Makes Count random swaps between two positions, which may be the same position. The
		/// second pass then moves a "with_all_the_previous_ones" entry to the last slot.
		/// </summary>
		public void Shuffle ()
		{
			for (int i = 0; i < Count; i++)
			{
				int x = UnityEngine.Random.Range (0, Count);
				int y = UnityEngine.Random.Range (0, Count);
				Word tmp = this [x];
				this [x] = this [y];
				this [y] = tmp;
			}
			for (int i = 0; i < Count; i++) 
			{
				if (this [i].id == "with_all_the_previous_ones") 
				{
					Word tmp = this [i];
					this [i] = this [this.Count - 1];
					this [this.Count - 1] = tmp;
				}
			}
		}

		/// <summary>
		/// Each key/value pair becomes one Word. For example, key "*cookie" gives id "cookie" with
		/// descriptive false, and key "cookie" gives descriptive true.
		/// </summary>
		public void Parse (SimpleJSON.JSONNode json)
		{
			var obj = json.AsObject;
			foreach (var kv in obj)
			{
				Word k = new Word ();
				k.id = kv.Key;
				k.word = kv.Value.Value;
				// Only descriptive words can be picked by GetRandImages as correct answers in
				// random image questions.
				if (k.id [0] == '*') 
				{
					k.id = k.id.Substring (1);
					k.descriptive = false;
				} 
				else
					k.descriptive = true;
				
				Add (k);
			}
		}
	}
	/// <summary>
	/// Wraps one question, and its type decides which question class data holds. LoadStory groups
	/// questions into sets by setid and gives each an index from a counter shared by all chapters;
	/// that index builds the answer key reported to ChallengeController.
	/// </summary>
	public class Question2 : NotSoSimpleJSON.IParseable
    {
		public int setid;
		public string type;
		public object data;
		public int index;

		public void Parse (SimpleJSON.JSONNode json)
		{
			var obj = json.AsObject;
			setid = obj ["setid"].AsInt;
			type = obj ["type"].Value;
			// An empty type marks the older layout: an id, an options object keyed by audio id,
			// and an "answer" field naming the correct key. It is converted into a TextQuestion
			// and then treated as a single-choice "simple" question.
			if (type == "")//Backward compatibility. 
			{
				Debug.LogWarning("<story> - Question uses a deprecated format");
				var q = new TextQuestion ();
				q.audioId = obj ["id"].Value;
				var opts = obj ["options"].AsObject;
				var ans = obj [ANSWER_CONCEPT].Value;
				q.options = new TextQuestion.Option[opts.Count];
				int i = 0;
				foreach (var o in opts) {
					q.options [i]= new TextQuestion.Option ();
					q.options [i].audioId = o.Key;
					q.options [i].text = o.Value.Value;
					// An option is marked correct when its key matches the answer field's value.
					q.options [i].correct = q.options [i].audioId == ans;
					++i;
				}
				q.text = obj ["text"].Value;
				type = "simple";
				data = q;
				// Logs the converted question as JSON through Unity's JsonUtility.
				Debug.Log(UnityEngine.JsonUtility.ToJson(q));
			}
			else//New version
			{
				switch (type) {

				// A "text" question is retyped by counting its correct options. Exactly one gives
				// "simple", which uses the single-choice UI. Any other count, zero included, gives
				// "multi". For example, correct flags true, false, true give q = 2, so the type
				// becomes "multi".
				case "text":
					data = NotSoSimpleJSON.Parse<TextQuestion>(obj ["data"]);
					int q = 0;
					foreach (var o in ((TextQuestion)data).options)
					{
						if (o.correct) 
							q++;
					}
					if (q == 1) 
						type = "simple";
					else
						type = "multi";
					break;

				case "image":
					data = NotSoSimpleJSON.Parse<ImageQuestion>(obj ["data"]);
					break;

				case "ordering":
					data = NotSoSimpleJSON.Parse<OrderingQuestion>(obj ["data"]);
					break;

				// Any other type throws, which aborts parsing of the whole script.
				default:
					throw new UnityException ("error parsing file, type unsuported: " + type);
				}				
			}
		}
	}
	/// <summary>
	/// The shared audioId lets ShuffleOptions reorder any of the three option kinds and find the
	/// option that must stay last.
	/// </summary>
	public class OptionBase
	{
		public string audioId;
	}
	[System.Serializable]
	public class TextQuestion
	{
		[System.Serializable]
		public class Option : OptionBase
		{
			public string text;
			public bool correct;
		}
		public string text;
		public string audioId;
		public Option[] options;
	}
	[System.Serializable]
	public class ImageQuestion
	{
		[System.Serializable]
		public class Option : OptionBase
		{
			public string imageId;
			public bool correct;
		}
		/// <summary>
		/// When true, LaunchQuestion replaces options with four generated image options each time
		/// the question is shown.
		/// </summary>
		public bool random;
		public Option[] options;
	}
	[System.Serializable]
	public class OrderingQuestion
	{
		[System.Serializable]
		public class Option : OptionBase
		{
			public string text;
		}
		public Option[] options;
	}
	/// <summary>
	/// An older question shape. In this code only the length of Chapter.questions2 is read, to
	/// bound debugQuestionId.
	/// </summary>
	[System.Serializable]
	public class Question
	{

		public string text;
		public string id;
		public int setid;
		public WordList options;
		public string answer;
		public int index;
	}
	   
	[System.Serializable]
	public class Chapter
	{
		/// <summary>
		/// Built by LoadStory, not read from JSON. Each inner list holds the questions that share a
		/// setid, in the order their setid first appears.
		/// </summary>
		public List<List<Question2>> questionSets;
		public Page[] pages = new Page[0];
		public Question[] questions2 = new Question[0];
		/// <summary>
		/// Parsed from the script. LoadStory adds a generated image question to the second-to-last
		/// chapter.
		/// </summary>
		public List<Question2> questions = new List<Question2>();
	}
	[System.Serializable]
	public class Script
	{ 
		/// <summary>
		/// The last chapter is the ending: LoadPage shows the end view for it, and NextPageCR
		/// closes the challenge after its final page.
		/// </summary>
		public Chapter[] chapters;
		/// <summary>
		/// After LoadStory the words are lowercase and sorted longest first. Positions in this
		/// sorted list are the link ids written into page text and the indexes used by ClickWord.
		/// </summary>
		public WordList keywords;
	}

	private bool addImageQuestion = true;
	public UICompanionMessage bannerCompanion;
	public UIStory ui;
	public UIStoryQuestion uiQuestion;
	public UIStoryQuestionMulti uiQuestionMulti;
	/// <summary>
	/// Has the same type as uiQuestionMulti, but serves image questions and receives imagesVfs as
	/// well as soundsVfs.
	/// </summary>
	public UIStoryQuestionMulti uiQuestionMultiImage;
	public UIStoryQuestionOrdering uiQuestionOrdering;

	public GameObject pageView;
	public GameObject titleView;
    private VFS soundsVfs;
	private VFS imagesVfs;
	private Script current;

	[Header("TEXT")]
	public TMP_Text pageText;
	public TMP_Text titleText;
	/// <summary>
	/// Points at titleText or pageText, depending on the current page. It stays null until the
	/// first LoadPage, which is why LateUpdate and NextPageCR check it.
	/// </summary>
	private TMP_Text text;
	public Canvas canvas;

	public RectTransform quadsContainer;

	[Header("AUDIO")]
	public AudioSource bubbleSound;
	public AudioSource passPageSound;
	public AudioSource audioSource;
	public AudioSource keywordAudioSource;
	[Header("IMG COVER")]
	public Image titleImage;

	public bool debugMode = false;
	public bool skipQuestions = false;
	/// <summary>
	/// With debugMode on, questions are taken in order by this index instead of at random from the
	/// current set.
	/// </summary>
	private int debugQuestionId = 0;
	/// <summary>
	/// Set by Update once narration time passes zero. After playback stops, this lets Update reveal
	/// the whole page.
	/// </summary>
	private bool audioStarted = false;

	private WordClick clicker;
	public Color wordColor;
	public Color markColor;
	public float markScale = 1.3f;
	/// <summary>
	/// Passed to ChallengeController with every answer report.
	/// </summary>
	public static string acSlug;
	private string colorStartTag;
	private string colorEndTag;
	/// <summary>
	/// Pool of distractor images for random image questions. Dropping an entry's last two
	/// characters gives the prefix that is compared with idStory.
	/// </summary>
	private string[] randomImages = new string[]{"INTER_1", "VIS_1", "INTRA_1", "KIN_1", "MUS_1", "LIN_1", "NAT_1", "MAT_1",
		"INTER_2", "VIS_2", "INTRA_2", "KIN_2", "MUS_2", "LIN_2", "NAT_2", "MAT_2"};
	/// <summary>
	/// Serves both as the legacy JSON field holding the correct option key and as the prefix of
	/// answer card keys. For example, the question with index 3 reports "answer3".
	/// </summary>
	private const string ANSWER_CONCEPT = "answer";
	/// <summary>
	/// Shuffles the array in place and then moves the "with_all_the_previous_ones" option to the
	/// end. The question data itself is reordered, so a question shown again starts from the last
	/// order.
	/// </summary>
	void ShuffleOptions(OptionBase[] options)
    {
        MathUtils.Shuffle(options);
        for (int i = 0; i < options.Length; ++i)
        {
            if (options[i].audioId == "with_all_the_previous_ones")
            {
                var o = options[i];
                options[i] = options[options.Length - 1];
                options[options.Length - 1] = o;
            }
        }
    }
	/// <summary>
	/// The reader's position. LoadPage, the navigation coroutines and the question flow read and
	/// update it.
	/// </summary>
	private int pageIndex = 0;
	private int chapterIndex = 0;
	/// <summary>
	/// Index into the current chapter's questionSets. It returns to 0 after the last set so the
	/// next chapter starts from its first set.
	/// </summary>
	private int questionSetId = 0;
	public StoryName testStory = StoryName.PK_KIN_First_Olympics;

	/// <summary>
	/// Disables the back button, which LoadPage enables again, and waits for the turn sound. On a
	/// chapter's first page it moves to the previous chapter's last page. On the very first page it
	/// ends without loading anything.
	/// </summary>
	private IEnumerator PrevPageCR ()
	{
		//pasar a la pagina anterior
		ui.buttonBack.GetComponent<Button>().interactable = false;
		passPageSound.Play();
		audioSource.Stop();
		//Para no pisarse con el sonido de cambio de pagina con la siguiente narracion
		yield return new WaitForSeconds(passPageSound.clip.length);
		Debug.Log("<story> - PrevPageCR() " + pageIndex + " " + chapterIndex);
		if (pageIndex == 0)
		{
			if (chapterIndex > 0)
			{
				// For example, chapterIndex 2 and pageIndex 0 become chapter 1 at its last page,
				// pages.Length - 1.
				chapterIndex--;
				pageIndex = current.chapters[chapterIndex].pages.Length - 1;
			}
			else
				yield break;
		}
		else
			pageIndex--;
		// Matches IncreaseBar in NextPageCR so the progress bar tracks the page position.
		ui.DecreaseBar();
		LoadPage();
	}

	public void GoPrevPage ()
	{
		StartCoroutine(PrevPageCR());
	}
	public void GoNextPage ()
	{
		StartCoroutine(NextPageCR());
	}
	private string targetText;
	private int ikw;
	/// <summary>
	/// Last character index revealed by Update. LoadPage resets it to 0 for each page.
	/// </summary>
	private int lasti;

	/// <summary>
	/// Picks one question from the current set and sends it, by type, to one of four question UIs,
	/// setting callbacks that report answers. A right answer runs RightAnswerSelected, which may
	/// call this method again for the next set.
	/// </summary>
	void LaunchQuestion ()
	{
		Debug.Log("<story> - LaunchQuestion()");
		if (skipQuestions)
		{
			// Skips the questions by doing the same chapter advance that ends RightAnswerSelected.
			pageIndex = 0;
			chapterIndex++;
			if (chapterIndex < current.chapters.Length)
				LoadPage ();
		}
		else
		{
			audioSource.Stop();

			// Takes one question at random from the set chosen by questionSetId. Debug mode
			// replaces it with the chapter's question at debugQuestionId.
			var q = (current.chapters[chapterIndex].questionSets[questionSetId].ToArray()).PeekRandom();
			if (debugMode) {
				q = current.chapters [chapterIndex].questions [debugQuestionId];
			}
			if (q.type == "simple")
			{
				TextQuestion question = (TextQuestion)q.data;
				uiQuestion.Show();
				uiQuestion.NewQuestion(LocalizedText.PrepareReversed(question.text),
				                       soundsVfs.Get<AudioClip>(question.audioId));
				var opts = question.options;
				ShuffleOptions(opts);

				foreach (var o in question.options)
					uiQuestion.AddOption(o.text, null, soundsVfs.Get<AudioClip>(o.audioId), o.correct);

				// A wrong answer is only reported, and the question stays on screen. Only a right
				// answer hides the UI and moves on.
				uiQuestion.onWrongAnswer = () => {WrongAnswerSelected (q);};

				uiQuestion.onRightAnswer = () => {
					uiQuestion.Hide();
					RightAnswerSelected(q);
				};
				uiQuestion.ShowOptions();
			}
			else if (q.type == "multi")
			{
				uiQuestionMulti.gameObject.SetActive(true);
				TextQuestion question = (TextQuestion)q.data;
				var opts = question.options;
				ShuffleOptions(opts);
				uiQuestionMulti.SetQuestion (question, soundsVfs);
				uiQuestionMulti.onRight = () => {
					uiQuestionMulti.gameObject.SetActive(false);
					RightAnswerSelected(q);
				};
				uiQuestionMulti.onWrong = () => {WrongAnswerSelected (q);};
			}
			else if (q.type == "image")
			{
				uiQuestionMultiImage.gameObject.SetActive(true);
				ImageQuestion question = (ImageQuestion)q.data;
				// Builds four options. Random.Range with ints excludes the upper bound, so 1 or 2
				// are correct keyword images from GetRandImages, and the remaining slots are
				// distractors.
				if (question.random)
				{
					question.options = new ImageQuestion.Option[4];
					var rand_nright = UnityEngine.Random.Range(1, 3);
					var right_imgs = GetRandImages(rand_nright);
					for (int i = 0; i < rand_nright; ++i)
					{
						question.options[i] = new ImageQuestion.Option();
						question.options[i].imageId = right_imgs[i];
						question.options[i].correct = true;
					}
					MathUtils.Shuffle(randomImages);
					int irand = 0;
					// Walks the shuffled pool with one counter, irand, for all slots, so each slot
					// takes a later entry. Entries whose prefix appears in idStory are skipped.
					// For example, with story K_MUS_First_Instrument, MUS_1 and MUS_2 are skipped.
					for (int i = rand_nright; i < 4; ++i)
					{
						question.options[i] = new ImageQuestion.Option();
						question.options[i].correct = false;
						for (int j = 0; j < randomImages.Length; ++j)
						{
							var img = randomImages[irand % randomImages.Length];
							irand++;
							Debug.Log(img.Substring(0, img.Length - 2));
							if (!idStory.ToUpper().Contains(img.Substring(0, img.Length - 2)))
							{
								Debug.Log(img);
								question.options[i].imageId = img;
								break;
							}
							else
								Debug.Log("skipped " + img);
						}
					}
				}
				// The options are shuffled after they are built, so the correct images are not
				// always in the first slots.
				var opts = question.options;
				ShuffleOptions(opts);
				uiQuestionMultiImage.SetQuestion (question, imagesVfs, soundsVfs);
				uiQuestionMultiImage.onRight = () => {
					uiQuestionMultiImage.gameObject.SetActive(false);
					RightAnswerSelected(q);
				};
				uiQuestionMultiImage.onWrong = () => {WrongAnswerSelected (q);};
			}
			else if (q.type == "ordering")
			{
				uiQuestionOrdering.gameObject.SetActive(true);
				OrderingQuestion question = (OrderingQuestion)q.data;
				uiQuestionOrdering.SetQuestion (question, soundsVfs);
				uiQuestionOrdering.onRight = () => {
					uiQuestionOrdering.gameObject.SetActive(false);
					RightAnswerSelected(q);
				};
				uiQuestionOrdering.onWrong = () => {WrongAnswerSelected (q);};
			}
        }
	}

	/// <summary>
	/// Reports a right answer, then launches the next question set of the same chapter if there is
	/// one. After the last set it resets questionSetId and moves to the next chapter's first page.
	/// In debug mode debugQuestionId steps instead, bounded by questions2.Length.
	/// </summary>
	void RightAnswerSelected (Question2 q)
	{
		bannerCompanion.HideMessageNow ();
        ChallengeController.instance.SetOptionInCard(ANSWER_CONCEPT + q.index, true, acSlug);
        if (debugMode)
		{
			debugQuestionId++;
			if (debugQuestionId >= current.chapters [chapterIndex].questions2.Length)
				debugQuestionId = 0;
			else
			{
				LaunchQuestion ();
				return;
			}
		}
		else
		{						
			questionSetId++;
			if (questionSetId >= current.chapters [chapterIndex].questionSets.Count)
				questionSetId = 0;
			else
			{
				LaunchQuestion ();
				return;
			}
		}

		//tras la pregunta, cambiar de pagina
		pageIndex = 0;
		chapterIndex++;
		if (chapterIndex < current.chapters.Length)
			LoadPage ();
	}

	/// <summary>
	/// Reports false under the same key that a later right answer reports true, so one question can
	/// record both.
	/// </summary>
	void WrongAnswerSelected (Question2 q)
	{		
        ChallengeController.instance.SetOptionInCard(ANSWER_CONCEPT + q.index, false, acSlug);
    }

	/// <summary>
	/// Resets the progress bar and returns to the first page of the first chapter.
	/// </summary>
	public void ResetStory ()
	{
		//reestablecer estado del battery (forzado)
		ui.ResetBar();
		chapterIndex = 0;
		pageIndex = 0;
		LoadPage ();
	}

	/// <summary>
	/// Stops narration and waits for the turn sound before moving forward. For example, on page
	/// index 2 of a three-page chapter, pageIndex becomes 3, which ends the chapter. The challenge
	/// then closes if this is the last chapter; otherwise the questions start.
	/// </summary>
	private IEnumerator NextPageCR ()
	{
		//si el personaje esta hablando hay que para 
		ui.buttonNext.GetComponent<Button>().interactable = false;
		audioSource.Stop ();
		passPageSound.Play ();
		//Para no pisarse con el sonido de cambio de pagina con la siguiente narracion
		yield return new WaitForSeconds (passPageSound.clip.length);
		Debug.Log ("<story> - NextPageCR() " + pageIndex + " " + chapterIndex);
		pageIndex++;
		ui.IncreaseBar ();



		if (pageIndex >= current.chapters [chapterIndex].pages.Length &&
			chapterIndex == current.chapters.Length - 1) {
			CloseChallenge (false);
		} else if (pageIndex >= current.chapters [chapterIndex].pages.Length) {
			//finalizo y tiene preguntas
			if (text != null)
				text.text = "";

			LaunchQuestion ();
		} else {
			LoadPage ();
		}
	}

	/// <summary>
	/// LoadStory replaces this with the longest page text length plus textLengthSafetyThreshold,
	/// and LoadPage sizes the font from it.
	/// </summary>
	private int maxtTextLength = 136;
	public int textLengthSafetyThreshold = 40;
	private bool readingPage = false;
	void LoadPage ()
	{
		ui.buttonNext.GetComponent<Button>().interactable = true;
		ui.buttonBack.GetComponent<Button>().interactable = true;
		titleImage.gameObject.SetActive (false);
		// Treats each character as a square cell so the longest page fits the text rect. For
		// example, a 1200 by 600 rect with maxtTextLength 200 gives sqrt(3600) = 60, so the font
		// size is 60 and the line spacing is 102.
		float targetfs = Mathf.Sqrt(pageText.rectTransform.rect.size.x * pageText.rectTransform.rect.size.y / maxtTextLength);
        Debug.LogWarning("<story> = LoadPage -  targetfs: " + targetfs + " pageIndex: " + pageIndex + " chapterIndex: " + chapterIndex);
        pageText.fontSize = (int)targetfs;
		pageText.lineSpacing = 1.7f * ((int) targetfs);
        // The back button hides on the very first page. The next button and progress bar hide
        // there too, where buttonBegin shows instead, and throughout the last chapter.
        ui.buttonBack.SetActive(pageIndex > 0 || chapterIndex > 0);
		ui.buttonNext.SetActive((pageIndex > 0 || chapterIndex > 0) && 
			chapterIndex < current.chapters.Length - 1);
		ui.barBottom.gameObject.SetActive((pageIndex > 0 || chapterIndex > 0) && 
			chapterIndex < current.chapters.Length - 1);
		ui.buttonBegin.SetActive(pageIndex == 0 && chapterIndex == 0);
		// In the ending chapter each final card gets a keyword sprite. The search starts at a
		// random keyword, and one counter is shared across cards, so consecutive cards start from
		// different keywords. Each card tries up to keywords.Count keywords until a sprite is
		// found.
		if (chapterIndex == current.chapters.Length - 1) {
			titleImage.transform.parent.gameObject.SetActive (false);
			ui.endView.SetActive (true);
			int i = UnityEngine.Random.Range (0, current.keywords.Count);
			foreach (var cikw in ui.endView.GetComponentsInChildren<UIStoryCardFinalView> ()) {

				Sprite si = null;

				for (int j = 0; j < current.keywords.Count && si == null; ++j) {
					var ikw = current.keywords [i % current.keywords.Count];//random word
					i++;
					var iname = ikw.image != null ? ikw.image : ikw.id;
					si = imagesVfs.Get<Sprite> (iname);
				}
				cikw.SetImage (si);
			}
			if (ui.barStory.isActiveAndEnabled)
				ui.barStory.Hide ();
		} else
			ui.endView.SetActive (false);
		if (pageIndex == 1 && chapterIndex == 0)
			ui.handHint.HideHand ();

		ui.StopAnimationButtonNext ();
		keyws.Clear ();
		ikw = 0;
		lasti = 0;
		// Clears the reveal state so Update starts again from the first character with the new
		// clip.
		audioStarted = false;
		readingPage = false;
		var cpage = current.chapters [chapterIndex].pages [pageIndex];
		var textpage = cpage.text;
		var idpage = cpage.id;

		if (chapterIndex == current.chapters.Length - 1)
			ui.endText.text = textpage;

		if (cpage.title) {
			titleView.SetActive (true);
			pageView.SetActive (false);
			// The cover comes from the asset bundle when ABManager exists and from Resources
			// otherwise. Its parent frame hides when there is no image name or no sprite loads.
			if (cpage.image != null) {
				if (ABManager.GetInstance () != null) {
                    titleImage.sprite = ABManager.GetInstance().GetAsset<Sprite>(DataController.lang + "/Images/" + cpage.image);
                } else {
					titleImage.sprite = Resources.Load (
						"AssetBundle/Stories/" + idStory + "/" + DataController.lang + "/Images/" + cpage.image, typeof(Sprite)) as Sprite;
				}
				if (titleImage.sprite != null) {
					titleImage.gameObject.SetActive (true);
					titleImage.transform.parent.gameObject.SetActive (true);
				} else
					titleImage.transform.parent.gameObject.SetActive (false);
			} else
				titleImage.transform.parent.gameObject.SetActive (false);
			text = titleText;
		} else {
			titleView.SetActive (false);
			pageView.SetActive (true);	
			text = pageText;
		}

		//make sure its invisible to start with nad then set alpha to zero 
		//so that the vertices are calculated correctly in case there
		//are changes in geometry during the lifetime
		text.gameObject.SetActive (false);

        // The narration clip is looked up by page id. The page image uses the page's image name,
        // or its id when no image is set.
        audioSource.clip = soundsVfs.Get<AudioClip>(idpage);
            ui.SetImagePage(imagesVfs.Get<Texture2D>(cpage.image != null ? cpage.image : cpage.id));

        readingPage = true;
		audioSource.Play ();
		invertDirection = false;
		targetText = textpage;
		lines = new string[] { targetText };
		if (USE_NEW_FORM)
		{
			int wordid = 0;
			string colorcodeword = ColorUtility.ToHtmlStringRGB (wordColor);
			string colorcodemark = ColorUtility.ToHtmlStringRGBA (markColor);
			if (!cpage.title)
			{
				// Finds whole-word occurrences of each keyword in a lowercase copy, taking the
				// longest keywords first. Found text is then upper-cased in the copy, and the
				// case-sensitive IndexOf will not match it again. For example, once "red ball"
				// becomes "RED BALL", a later search for "ball" skips it.
				List<KRange> keyws = new List<KRange>();
				string texts = targetText.ToLower();
				foreach (var w in current.keywords)
				{
					int i = 0;
					string ws = w.word;
					while (i != -1)
					{
						i = texts.IndexOf (ws, i);
						if (i != -1)
						{
							// Accepts a match only when the characters on both sides are not
							// letters. For example, "cat" inside "cats" is rejected, but "cat," is
							// accepted.
							if ((i + w.word.Length >= texts.Length || !IsLetter(texts[i + w.word.Length])) 
								&&(i <= 0 || !IsLetter(texts[i - 1])))
							{
								KRange r = new KRange ();
								r.wordid = wordid;
								r.start = i;
								r.end = i + w.word.Length;
								keyws.Add (r);
							}
							// Searching resumes after the match, so overlapping occurrences of one
							// keyword are not counted.
							i += w.word.Length;
						}
					}
					//To find false firends (words that contains an |original word+character|) and highlight 
					//the original
					texts = texts.Replace(w.word, w.word.ToUpper());
					wordid++;
				}
				// Ranges are sorted by start. Any range that begins before pi overlaps an earlier
				// one and is dropped, so the earliest range wins.
				keyws.Sort ();
				int pi = 0;
				var originalText= targetText;
				targetText = "";
				foreach (var k in keyws)
				{
					Debug.Log ("keyw " + k.wordid + " "+ current.keywords[k.wordid].word);
					if (k.start >= pi)
					{
						if (pi != k.start)
						{
							targetText += originalText.Substring (pi, k.start - pi);
						}
						// The link id is the keyword's index in the sorted list. The matched text
						// is copied from originalText, so it keeps its original capitalization.
						targetText +="<link=\"" + k.wordid + "\"><mark=#" + colorcodemark + ">" + 
							"<#" + colorcodeword + ">"+
							originalText.Substring (k.start, k.end - k.start) + "</color>"+
							"</mark></link>";

						pi = k.end;
					}
				}
				targetText += originalText.Substring (pi);
			}
		}
		Debug.Log ("<story> - " + targetText);

		// Sets the text alpha to zero, so nothing shows until Update raises each character's
		// vertex alpha.
		writtenStr = "";
		text.text = targetText;
		textInitiated = false;
		untransformedText = "";
		cmt = null;
		text.color = new Color (text.color.r, text.color.g, text.color.b, 0f);
	}

    /// <summary>
    /// ASCII letters plus Spanish accented vowels and ñ count as letters. Digits, spaces and
    /// punctuation count as word boundaries.
    /// </summary>
    private bool IsLetter(char v)
    {
        return ((v >= 'a' && v <= 'z') || (v >= 'A' && v <= 'Z') ||
            "áéíóúÁÉÍÓÚñÑ".IndexOf(v) >= 0);
    }

    private List <KRange> keyws = new List<KRange>();

	/// <summary>
	/// Marks one keyword occurrence as the half-open range [start, end) in the page text. Ranges
	/// compare by start alone.
	/// </summary>
	private struct KRange : System.IComparable<KRange>
	{
		public int wordid;
		public int start;
		public int end;
		public int CompareTo (KRange o)
		{
			return start.CompareTo (o.start);
		}
	}

	/// <summary>
	/// Orders words by descending length, so multiword keywords are matched before the shorter
	/// words inside them.
	/// </summary>
	private class KeywordLengthCompare : IComparer<Word>
	{
		public int Compare (Story.Word x, Story.Word y)
		{
			return y.word.Length.CompareTo (x.word.Length);
		}
	}

	/// <summary>
	/// Visits keywords in random order and collects ids of descriptive keywords that have a
	/// texture, stopping at n. If fewer qualify, the remaining slots stay null.
	/// </summary>
	private string[] GetRandImages (int n)
	{
		string[] ret = new string[n];
		int[] idss = MathUtils.RandomPermut (current.keywords.Count);

		int j = 0;
		foreach (var i in idss)
		{
			var w = current.keywords [i];
			if (w.descriptive && imagesVfs.Get<Texture2D> (w.id) != null)
			{
				ret [j] = w.id;
				++j;
				if (j >= n) 
					break;
			}
		}
		return ret;
	}

	/// <summary>
	/// Without ABManager it uses testLanguage and testStory. The order below matters: keywords are
	/// sorted before LoadPage runs, because link ids index the sorted list.
	/// </summary>
	public void LoadStory ()
	{
		if (ABManager.GetInstance() == null) {
			DataController.lang = testLanguage;
			idStory = testStory.ToString();
		}
		int testing = 0;//0 - from AB, 1 - from resources

		TextAsset t = null;
		if (testing != 0) {
			t = Resources.Load ("AssetBundle/Stories/" + idStory + "/Script/script_" + DataController.lang) as TextAsset;
        } else {
			if (ABManager.GetInstance() != null) {
				t = ABManager.GetInstance().GetAsset<TextAsset> ("Script/script_" + DataController.lang);
			} else {
				t = Resources.Load ("AssetBundle/Stories/" + idStory + "/Script/script_" + DataController.lang) as TextAsset;
			}
		}
		var dt = t.text;
		current = NotSoSimpleJSON.Parse<Script> (dt);

		//Add image question
		pageIndex = chapterIndex = 0;
		{
			// Adds a random image question to the second-to-last chapter, the one before the
			// ending. Its setid, 666, gives it its own set, which comes after that chapter's other
			// sets because sets follow first appearance.
			if (addImageQuestion) {
				var q = new Question2 ();
				q.type = "image";
				q.setid = 666;
				var imgq = new ImageQuestion ();
				imgq.random = true;
				q.data = imgq;
				current.chapters [current.chapters.Length - 2].questions.Add (q);
			}
		}

		//load vfs for images and sounds
		imagesVfs = new VFS ();
        soundsVfs = new VFS();
        if (ABManager.GetInstance() != null)
        {
            imagesVfs.useAB = true;
            imagesVfs.AddLocation("/" + DataController.lang + "/Images/");
            imagesVfs.AddLocation("/Images/Story/");
            imagesVfs.AddLocation("/Images/Keywords/");
            imagesVfs.AddLocation("/Images/");
            soundsVfs.useAB = true;
            soundsVfs.AddLocation("/" + DataController.lang + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang + "/");
            soundsVfs.AddLocation("/");
            soundsVfs.AddLocation("Numbers/" + DataController.lang + "/");
            soundsVfs.AddLocation("Sounds/" + DataController.lang + "/Text 3D/");
        }
        else
        {
            imagesVfs.AddLocation("AssetBundle/StoriesCommon/Images/");
            imagesVfs.AddLocation("AssetBundle/Stories/" + idStory + "/" + DataController.lang + "/Images/");
            imagesVfs.AddLocation("AssetBundle/Stories/" + idStory + "/Images/Story/");
            imagesVfs.AddLocation("AssetBundle/Stories/" + idStory + "/Images/Keywords/");
            soundsVfs.AddLocation("AssetBundle/Stories/" + idStory + "/" + DataController.lang + "/Sounds/");
            soundsVfs.AddLocation("Sounds/" + DataController.lang + "/Text 3D/");
            soundsVfs.AddLocation("AssetBundle/StoriesCommon/Sounds/" + DataController.lang + "/");
        }

        // Loads dummySound from Resources as the sounds lookup's default asset.
        soundsVfs.defaultAsset = Resources.Load("dummySound");

		// Counts total pages for the progress bar and finds the longest page text for font sizing.
		int totalPages = 0;
		maxtTextLength = 0;
		foreach (var c in current.chapters)
		{
			totalPages += c.pages.Length;
			foreach (var p in c.pages)
				maxtTextLength = Mathf.Max (maxtTextLength, p.text.Length);
		}

		// For example, setids 1, 1, 2 give sets [[q0, q1], [q2]]. q_count continues across
		// chapters, so the next chapter's first question gets index 3.
		int q_count = 0;
		foreach (var c in current.chapters)
		{
			c.questionSets = new List<List<Question2>>();
			Dictionary <int, int> groups = new Dictionary<int, int> ();
			foreach (var q in c.questions)
			{
				if (!groups.ContainsKey (q.setid))
				{
					groups.Add (q.setid, c.questionSets.Count);
					c.questionSets.Add (new List<Question2>());
				}
				q.index = q_count;
				q_count += 1;
				c.questionSets [groups[q.setid]].Add (q);
			}
		}		 	
		//sort and prepare keywords
		foreach (var w in current.keywords)
		{
			// Lowercases each word and records start/end pairs for its space-separated parts. For
			// example, "red ball" gives parts [0, 3, 4, 8].
			int s = 0;
			w.parts = new List<int> ();
			w.word = w.word.ToLower ();
			for (int i = 0; i < w.word.Length; ++i) 
			{
				if (w.word[i] == ' ') 
				{
					w.parts.Add (s);
					w.parts.Add (i);
					s = i + 1;
				}
			}
			w.parts.Add (s);
			w.parts.Add (w.word.Length); 
		}
		current.keywords.Sort (new KeywordLengthCompare ());
		// The threshold is added only after the longest page text has been found.
		maxtTextLength += textLengthSafetyThreshold;
		ui.InitBar (totalPages);
		LoadPage ();
	}

	/// <summary>
	/// Receives a link id, which is an index into the sorted keywords; out-of-range ids are
	/// ignored. It prefers an image named keyword image + "_" + page id and falls back to the plain
	/// keyword image. The keyword audio starts half a second after the bubble sound.
	/// </summary>
	void ClickWord (int i)
	{				
		if (i >= current.keywords.Count)
			return;
		var stw = current.keywords [i];
		var img = stw.image != null? stw.image : stw.id;
		var tex = imagesVfs.Get<Texture2D> (img + "_" + current.chapters [chapterIndex].pages [pageIndex].id);
		if (tex == null)
			tex = imagesVfs.Get<Texture2D> (img);
		ui.SetImageKeyword (localizeString(stw.word), tex);
		keywordAudioSource.clip = soundsVfs.Get<AudioClip> (stw.id);
		keywordAudioSource.PlayDelayed (0.5f);
		bubbleSound.Play ();
	}

	/// <summary>
	/// Starts the challenge timer and UI through ChallengeController, then loads the story and its
	/// first page.
	/// </summary>
	void Start ()
	{
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        colorStartTag = "<color=#" + ColorUtility.ToHtmlStringRGB (wordColor)+">";
		colorEndTag = "</color>";
		LoadStory ();
	}

	private string localizeString (string s)
	{
		return s;
	}

	/// <summary>
	/// Called once per page by Update when the reveal ends, through the readingPage flag.
	/// </summary>
	private void OnNarrationFinish ()
	{
		Debug.Log ("<story> - OnNarrationFinish()");
		//si no estamos en la pagina inicial mostrar flechita animada
		if (pageIndex > 0 || chapterIndex > 0)
			ui.RunAnimationButtonNext ();
	}

	string reverseString (string s)
	{
		char[] charArray = s.ToCharArray();
		Array.Reverse( charArray );
		return new string (charArray);
	}   

	/// <summary>
	/// LoadPage always sets invertDirection to false, so in that state the text is returned
	/// unchanged.
	/// </summary>
	internal string lineTransform (string text)
	{
		if (invertDirection)
			return reverseString (text);
		else
			return text;
	}   

	/// <summary>
	/// In reversed mode each line is reversed and ends with a newline, and rest is dropped.
	/// Otherwise rest is appended inside a white color tag.
	/// </summary>
	private string paragraphTransform (string text, string rest)
	{
		if (invertDirection)
		{
			var lines = text.Split (new char[]{ '\n' });
			string s = "";
			foreach (var t in lines)
			{
				s += lineTransform (t) + "\n";
			}
			return s;
		}
		else
		{
			return text + "<color=#ffffff>" + rest + "</color>";
		}
	}

	// returns the index in the transformed text knowing the index in the original text
	private int charIndexTransform (string text, int index)
	{
		// Mirrors the index inside its line. For example, in "abc\ndefg" index 5 gives ps = 3 and
		// pp = 8, which returns 6.
		int ps = text.LastIndexOf ("\n", index);
		int pp = text.IndexOf ("\n", index);
		if (ps == -1)	
			ps = 0;
		if (pp == -1)
			pp = text.Length;			
		return ps + pp - index;
	}

	// returns the transformation for the maxVisibleCharacters property in the TextMeshUGUI
	private int mtTransform (int t)
	{
		if (invertDirection)
			return charIndexTransform (untransformedText, t);
		else
			return t;
	}	

	string untransformedText = "";
	RectTransform cmt;
	private bool textInitiated = false;
	public DataController.LANGUAGE testLanguage;
	/// <summary>
	/// On a mouse press, finds the TextMeshPro link under the pointer with a null camera and parses
	/// its id as a keyword index.
	/// </summary>
	private void LateUpdate ()
	{
		if (Input.GetMouseButtonDown (0)) 
		{
			if (text == null)
				return;			
			int intersectingIndex = TMP_TextUtilities.FindIntersectingLink (text, Input.mousePosition, null);
			Debug.Log("clicked index: " + intersectingIndex);
			if (intersectingIndex >= 0 && intersectingIndex < text.textInfo.linkInfo.Length)
			{
				Debug.Log ("word click!");
				var linfo = text.textInfo.linkInfo [intersectingIndex];
				ClickWord (int.Parse (linfo.GetLinkID ()));
			}
		}
	}

	public RectTransform quadPrefab;
	string writtenStr;
	string[] lines;
	bool invertDirection = false;
	private void Update ()
	{
		// The text shows only once narration time is above zero, so it does not appear before the
		// audio starts.
		if (audioSource.isPlaying && audioSource.time > 0.000001f + 0)
		{
			text.gameObject.SetActive (true);
			audioStarted = true;
		}
		var tinfo = text.textInfo;
		// Keeps revealing while audio plays, or until the last character is revealed; otherwise the
		// page counts as finished.
		if (tinfo.characterCount > 0 && (audioSource.isPlaying || lasti < tinfo.characterCount - 1)) {
			// Reveals characters in proportion to playback. For example, 100 characters at 2.5 s
			// of a 10 s clip gives i = 25.
			int i = (int)Mathf.Min (tinfo.characterCount * audioSource.time / audioSource.clip.length, tinfo.characterCount - 1);
			// After playback stops, i jumps past the end, and the loop bound of characterCount
			// keeps it in range.
			if (!audioSource.isPlaying && audioStarted) {
				i = targetText.Length - 1;//al final aunque falte algun caracter colorear todo
			}

			bool changedColor = false;
			lasti = i;
			for (int j = 0; j <= i && j < tinfo.characterCount; j++) {
				changedColor = true;
				int meshIndex = tinfo.characterInfo [j].materialReferenceIndex;
				Color32[] newVertexColors = tinfo.meshInfo [meshIndex].colors32;
				int iVertex = tinfo.characterInfo [j].vertexIndex;
				//audio playing
				if (tinfo.characterInfo [j].isVisible) {
					// Sets all four vertices of the character's quad to full alpha.
					Color32 c = new Color32 (newVertexColors [iVertex].r, newVertexColors [iVertex].g, newVertexColors [iVertex].b, 255);
					newVertexColors [iVertex] = c;
					newVertexColors [iVertex + 1] = c;
					newVertexColors [iVertex + 2] = c;
					newVertexColors [iVertex + 3] = c;
					//correct reverse
					Vector3[] verts = tinfo.meshInfo [meshIndex].vertices;
					// When the left vertex lies right of its neighbour, the quad is mirrored, so
					// the vertex pairs are swapped back.
					if (verts [iVertex].x > verts [iVertex + 1].x) {
						MathUtils.Swap (ref verts [iVertex], ref verts [iVertex + 1]);
						MathUtils.Swap (ref verts [iVertex + 3], ref verts [iVertex + 2]);
					}
				}
			}
			if (changedColor)
			{
				text.UpdateVertexData (
					TMP_VertexDataUpdateFlags.Colors32);
			}
			//update every time the sound is played
			text.UpdateVertexData (TMP_VertexDataUpdateFlags.Vertices);
			// Once the last character is reached, the text's own color is made fully opaque.
			if (lasti == tinfo.characterCount - 1)
				text.color = new Color (text.color.r, text.color.g, text.color.b, 255);

		} else 
		{
			// Narration is over and the reveal is complete. The readingPage flag makes
			// OnNarrationFinish run only once per page.
			if (readingPage)
			{
				readingPage = false;
				OnNarrationFinish ();
			}
		}
	}

}
