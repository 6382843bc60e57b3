using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;
using NorriRex;

[RequireComponent(typeof(AudioPlayer))]
[RequireComponent(typeof(ProceduralImageGroup))]
public class Challenge_LIN_VIS_Identify_Verb_Time : Challenge
{
	[Header ("===== LIN_VIS_Identify_Verb_Time =====")]
	new public int currentLevel;
	public static Challenge_LIN_VIS_Identify_Verb_Time instance;

	public enum ActivitySlug {LIN_VIS_Identify_Verb_Time}
	public ActivitySlug slug;

	Level[] challengeLevels;
	Level level;
	VFS vfs, soundsVfs;
	float blockSize;
	AudioPlayer m_audioPlayer;
	CanvasGroup m_canvasGroupMain;
	ProceduralImageGroup m_proceduralImageGroup;

	VerbWord currentVerbWord;
	VerbPhrase currentVerbPhrase;
	VerbTime currentVerbTime;

	[Serializable]
	public class VerbWord{
		public string id;
		public string correct;
		public List<string> distractors;
		public bool picked;
		public VerbWord(string id, string correct, List<string> distractors)
        {
			this.id = id;
			this.correct = correct;
			this.distractors = distractors;
        }

		public string GetQuestion()
        {
			return DataController.instance.GetTextActivities(GetSlugQuestion());
        }

		public string GetAnswerIncomplete()
        {
			string value = DataController.instance.GetTextActivities(GetSlugAnswer());
			string txtToInsert = StringUtils.GetBetween(value, '(', ')');
			return StringUtils.GetToCompleteString(value, txtToInsert).Replace("(", "").Replace(")", "");
		}

		public string GetAnswer()
		{
			return DataController.instance.GetTextActivities(GetSlugAnswer()).Replace("(", "").Replace(")", "");
        }

		public Sprite GetSprite(VFS vfs)
        {
			string newID = id;
			switch (id)
            {
				case "athlete":
					newID = "acrobat";
					break;
				case "chef":
					newID = "baker";
					break;
				case "fireman":
					newID = "firefighter";
					break;
            }
			return vfs.Get<Sprite>(newID + "_1");
        }

		public string[] GetOptions()
        {
			List<string> options = distractors;
			options.Add(correct);
			MathUtils.Shuffle(options);
			return options.ToArray();
        }

		public string GetSlugQuestion()
        {
			return "ivt_q_"+ id;
        }

		public string GetSlugAnswer()
        {
			return "ivt_ai_"+ id;
		}
    }

	List<VerbWord> verbWords = new List<VerbWord>();

	public class VerbPhrase
    {
		public string id;
		public int parts;
		public bool picked;
		public VerbPhrase(string id, int parts)
        {
			this.id = id;
			this.parts = parts;
        }

		public string[] GetPhraseSegmentsRandom()
        {
			string[] phraseSegments = DataController.instance.GetTextActivities(GetSlugPhrase()).Split('/');
			MathUtils.Shuffle(phraseSegments);
			if(phraseSegments.Length > 2 && phraseSegments.SequenceEqual(GetPhraseSegments())) //it swaps the words if both are equal
            {
				string temp = phraseSegments[0];
				phraseSegments[0] = phraseSegments[2];
				phraseSegments[2] = temp;
            }
			return phraseSegments;
		}

		public string[] GetPhraseSegments()
        {
			return DataController.instance.GetTextActivities(GetSlugPhrase()).Split('/');
		}

		public string GetSlugPhrase()
        {
			return "ivt_p_"+id;
        }        
    }
	List<VerbPhrase> verbPhrases = new List<VerbPhrase>();

	public class VerbTime
    {
		public string phrase;
		public string correct;
		public bool picked;
		public VerbTime(string phrase, string correct)
        {
			this.phrase = phrase;
			this.correct = correct;
		}
		public string GetPhrase()
        {
			return DataController.instance.GetTextActivities(GetSlug());
		}
		public string GetSlug()
		{
			return "p_" + phrase;
		}
	}
	List<VerbTime> verbTimes = new List<VerbTime>();

	[Header ("Elements to resize")]
	public ChallengeRect[] rects;
	public ChallengeGridLayoutGroup[] gridGridLayouts;
	public ChallengeVerticalLayoutGroup[] verticalLayouts;
	public ChallengeHorizontalLayoutGroup[] horizontalLayouts;
	public ChallengeText[] texts;

	[Header ("UI")]
	public GameObject[] levels;
    public GameObject prefabBox;
	public GameObject prefabOption;
	public Image uiImageVerbWord;
    public GridLayoutGroup gridOptionsVerbWord;
	Text targetPhrase;
	public GameObject prefabArrowDrag;
	public GameObject prefabArrowDrop;
	public GridLayoutGroup gridLayoutGroupArrowDrag;
    public Text uiTextPhrasePPF;

	public Transform hh1a, hh1b;
	public Transform hh2a, hh2b;

	bool handHint1;
	bool handHint2;
	int countCorrect;

	string UNAME_AC = "";

	void Awake()
    {
		instance = this;
		m_audioPlayer = GetComponent<AudioPlayer> ();
		m_canvasGroupMain = GetComponent<CanvasGroup>();
		m_proceduralImageGroup = GetComponent<ProceduralImageGroup> ();
	}


	void Start()
    {
		if (Application.platform == RuntimePlatform.WebGLPlayer) {
			#if !UNITY_EDITOR
			DataController.lang = DataController.LANGUAGE.ES;
			#endif
		}

		UIViewsController.instance.companionMsg.SetBetoBanner ();
		complexity = TypeComplexity.Moderate;

		vfs = new VFS();
		soundsVfs = new VFS();
		if (ABManager.GetInstance () != null) {
			vfs.useAB = true;
			soundsVfs.useAB = true;
			vfs.AddLocation ("/");
			vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
		}
		else { // cargamos de SD
			vfs.AddLocation("AssetBundle/Objects/");
			vfs.AddLocation("AssetBundle/Objects Names/");
			vfs.AddLocation("AssetBundle/Objects Cards/");
			vfs.AddLocation("AssetBundle/Stickers/");

			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Verb_Time/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Verb_Time/" + DataController.lang.ToString().ToUpper() + "/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Verb_Time/prefabs/");

			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Verb_Time/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Verb_Time/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Verb_Time/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");

			soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
		}

		m_audioPlayer.SetVFS(soundsVfs);

		GetSizesCanvas(this.gameObject);

		UIViewsController.instance.companionMsg.SetBannerBlueColours ();

        switch (slug)
        {
            default:
				challengeLevels = new Level[] { new Level(1, 3), new Level(2, 3), new Level(3, 3) };
				verbWords.Add(new VerbWord("fireman", "turn_off", new List<string>() { "investigate", "cut", "run", "paint", "dance" }));
				verbWords.Add(new VerbWord("detective", "investigate", new List<string>() { "turn_off", "cut", "run", "paint", "dance" }));
				verbWords.Add(new VerbWord("gardener", "cut", new List<string>() { "turn_off", "investigate", "run", "paint", "dance" }));
				verbWords.Add(new VerbWord("athlete", "run", new List<string>() { "turn_off", "investigate", "cut", "paint", "dance" }));

				verbWords.Add(new VerbWord("artist", "paint", new List<string>() { "walk", "explore", "cook", "mount", "run" }));
				verbWords.Add(new VerbWord("skater", "mount", new List<string>() { "walk", "explore", "cook", "paint", "run" }));
				verbWords.Add(new VerbWord("explorer", "explore", new List<string>() { "walk", "mount", "cook", "paint", "run" }));
				verbWords.Add(new VerbWord("chef", "cook", new List<string>() { "walk", "mount", "explore", "paint", "run" }));

				verbPhrases.Add(new VerbPhrase("bee", 3));
				verbPhrases.Add(new VerbPhrase("worm", 3));
				verbPhrases.Add(new VerbPhrase("koala", 3));
				verbPhrases.Add(new VerbPhrase("butterfly", 3));
				verbPhrases.Add(new VerbPhrase("panda", 3));
				verbPhrases.Add(new VerbPhrase("ant", 3));
				verbPhrases.Add(new VerbPhrase("giraffe", 3));

				verbTimes.Add(new VerbTime("vacationers", "past"));
				verbTimes.Add(new VerbTime("kids", "present"));
				verbTimes.Add(new VerbTime("planet", "future"));
				verbTimes.Add(new VerbTime("kids_group", "present"));
				verbTimes.Add(new VerbTime("classmates", "past"));
				verbTimes.Add(new VerbTime("neighbors", "future"));
				verbTimes.Add(new VerbTime("teacher", "present"));
				verbTimes.Add(new VerbTime("cleaned", "past"));
			break;
		}

		MathUtils.Shuffle(verbWords);
		MathUtils.Shuffle(verbPhrases);
		MathUtils.Shuffle(verbTimes);

		blockSize = widthCanvas / 4f;

		foreach(ChallengeRect obj in rects)
			obj.Scale(blockSize, true, 0.4f);
		
		foreach(ChallengeText obj in texts)
			obj.Scale(blockSize);
		
		foreach(ChallengeVerticalLayoutGroup obj in verticalLayouts)
			obj.Scale(blockSize);
		
		foreach(ChallengeHorizontalLayoutGroup obj in horizontalLayouts)
			obj.Scale(blockSize);
		
		foreach(ChallengeGridLayoutGroup obj in gridGridLayouts)
			obj.Scale(blockSize);

		m_proceduralImageGroup.Set (widthCanvas);

		GameObjectProps.GameObjects.SetActiveGroup(levels);

		m_canvasGroupMain.interactable = false;
		m_canvasGroupMain.alpha = 0;

		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		prefabArrowDrag.GetComponent<Image>().sprite = vfs.Get<Sprite> ("bold_arrow", true);
		prefabArrowDrop.GetComponent<Image>().sprite = vfs.Get<Sprite> ("bold_arrow_under", true);

		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

		StartCoroutine(StartGame(0.5f));
	}

    void ClearGame()
    {
		m_canvasGroupMain.interactable = false;
		m_canvasGroupMain.alpha = 0;
		m_canvasGroupMain.blocksRaycasts = false;
		gridOptionsVerbWord.enabled = true;
        foreach (Transform child in prefabBox.transform.parent)
            if (child.gameObject.activeInHierarchy)
                Destroy(child.gameObject);
        foreach (Transform child in prefabOption.transform.parent)
            if (child.gameObject.activeInHierarchy)
                Destroy(child.gameObject);
		foreach (Transform child in prefabArrowDrag.transform.parent)
			if (child.gameObject.activeInHierarchy)
				Destroy(child.gameObject);
		foreach (Transform child in prefabArrowDrop.transform.parent)
			if (child.gameObject.activeInHierarchy)
				Destroy(child.gameObject);
	}

    IEnumerator StartGame(float startDelay = 0.5f)
    {
        level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay);

        ClearGame();

        if (level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow ();

            currentLevel ++;
        
            if(currentLevel >= challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }

            ChallengeController.instance.HideUICanvas();
            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
            yield return new WaitForSeconds(timeShowLevelCompleted);

            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
        }

        if (!ChallengeController.instance.finishChallenge)
        {
			GameObjectProps.GameObjects.SetActiveGroup(currentLevel, levels);
			currentVerbWord = null;
			currentVerbPhrase = null;
			currentVerbTime = null;
			string slug = "";
			switch (currentLevel)
			{
				case 0:
					slug = "companion_look_drag_verb";
					gridOptionsVerbWord.enabled = true;
					foreach (VerbWord vw in verbWords)
						if (!vw.picked)
						{
							vw.picked = true;
							currentVerbWord = vw;
							break;
						}
					uiImageVerbWord.sprite = currentVerbWord.GetSprite(vfs);
					GameObject boxQ = Instantiate(prefabBox, prefabBox.transform.parent);
					boxQ.transform.GetChild(0).GetComponent<Text>().text = currentVerbWord.GetQuestion();
					boxQ.transform.GetChild(0).name = currentVerbWord.correct;
					boxQ.SetActive(true);

					GameObject boxA = Instantiate(prefabBox, prefabBox.transform.parent);
					targetPhrase = boxA.transform.GetChild(0).GetComponent<Text>();
					targetPhrase.text = currentVerbWord.GetAnswerIncomplete();
					boxA.transform.GetChild(0).name = currentVerbWord.correct;
					boxA.SetActive(true);

					foreach (string o in currentVerbWord.GetOptions())
					{
						GameObject option = Instantiate(prefabOption, prefabOption.transform.parent);
						option.name = o;
						option.transform.GetChild(0).GetComponent<Text>().text = DataController.instance.GetTextNameCharacter("to_"+o);
						option.SetActive(true);
					}

					break;
				case 1:
					slug = "companion_sort_verb_subject";
					gridLayoutGroupArrowDrag.enabled = true;
					foreach (VerbPhrase vp in verbPhrases)
						if (!vp.picked)
						{
							vp.picked = true;
							currentVerbPhrase = vp;
							break;
						}

					foreach (string o in currentVerbPhrase.GetPhraseSegmentsRandom())
					{
						GameObject option = Instantiate(prefabArrowDrag, prefabArrowDrag.transform.parent);
						option.name = o;
						option.transform.GetChild(0).GetComponent<Text>().text = o;
						option.SetActive(true);
					}

					foreach (string o in currentVerbPhrase.GetPhraseSegments())
					{
						GameObject option = Instantiate(prefabArrowDrop, prefabArrowDrop.transform.parent);
						option.name = o;
						option.transform.GetChild(0).GetComponent<Text>().text = o;
						option.SetActive(true);
					}
					break;
				case 2:
					slug = "companion_read_and_select_verb_time";
					foreach (VerbTime vt in verbTimes)
						if (!vt.picked)
						{
							vt.picked = true;
							currentVerbTime = vt;
							break;
						}

					uiTextPhrasePPF.text = currentVerbTime.GetPhrase();
					break;
			}

			LeanTween.alphaCanvas(m_canvasGroupMain, 1f, 1.0f);
			ChallengeController.instance.ShowUICanvas();

			float aD = UIViewsController.instance.companionMsg.ShowMessageByID (slug, soundsVfs, false);
			yield return new WaitForSeconds(aD);

			if (currentVerbWord != null)
            {
				m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { soundsVfs.Get<AudioClip>(currentVerbWord.GetSlugQuestion()) });

				if (!handHint1)
				{
					UIViewsController.instance.ShowHandHint(hh1a, hh1b, 2, 25, true);
					handHint1 = true;
				}
			}
            if (currentVerbPhrase != null)
            {
                if (!handHint2)
                {
                    UIViewsController.instance.ShowHandHint (hh2a, hh2b, 2f, 25, true);
                    handHint2 = true;
                }
            }
			if (currentVerbTime != null)
				m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { soundsVfs.Get<AudioClip>(currentVerbTime.GetSlug()) });

			m_canvasGroupMain.interactable = true;
			m_canvasGroupMain.blocksRaycasts = true;

			gridOptionsVerbWord.enabled = false;
			gridLayoutGroupArrowDrag.enabled = false;
		}
    }

	void SetACBySlug()
    {
		switch (slug)
		{
			case ActivitySlug.LIN_VIS_Identify_Verb_Time :
				UNAME_AC = "";
				break;
		}
	}

    public void OnClickTime (string time)
	{
		PlaySound(time);
        if (time == currentVerbTime.correct)
			OnDropCorrect(time, this.transform);
		else
			OnDropWrong(time);
	}

	public void PlaySound(string str)
    {
		if (currentLevel == 0)
			str = "to_" + str;
		AudioClip ac = soundsVfs.Get<AudioClip>(str, true);
		if (ac != null)
        {
			sounds[1].clip = ac;
			sounds[1].Play();
		}
    }

	void NextLevel(float t)
    {
		m_canvasGroupMain.interactable = false;
		m_canvasGroupMain.blocksRaycasts = false;
		gridOptionsVerbWord.enabled = false;
		UIViewsController.instance.companionMsg.HideMessageNow ();
		ChallengeController.instance.leverBar.IncreaseLevelBar();
		StartCoroutine(StartGame(t+1));
	}

	public void OnDropCorrect(string id, Transform tr)
	{
        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
            ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);

        UIViewsController.instance.HideHandHint ();
        float t = 1f;
		switch (currentLevel)
        {
			case 0:
				t = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_success"), soundsVfs.Get<AudioClip>(currentVerbWord.GetSlugAnswer()), ChallengeController.instance.GetAudioClipRandomCongratulation() });
				targetPhrase.text = currentVerbWord.GetAnswer();
				NextLevel(t);
				break;
            case 1:

				countCorrect++;
				tr.GetComponent<BoxCollider2D>().enabled = false;
				tr.GetComponent<Image>().color = UIViewsController.instance.GetColorPleIQ("green");
				tr.GetChild(0).GetComponent<Text>().color = Color.white;
				tr.GetChild(0).gameObject.SetActive(true);
				if (countCorrect == 3)
				{
					t = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_success"), soundsVfs.Get<AudioClip>(currentVerbPhrase.GetSlugPhrase()), ChallengeController.instance.GetAudioClipRandomCongratulation() });
					countCorrect = 0;
					NextLevel(t);
				}
				else
					m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_success"), ChallengeController.instance.GetAudioClipRandomCongratulation() });
				break;
			case 2:
				t = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_success"), ChallengeController.instance.GetAudioClipRandomCongratulation() });
				NextLevel(t);
				break;
		}
			
	}

	public void OnDropWrong(string id)
	{
        SetACBySlug();
        if (!string.IsNullOrEmpty(UNAME_AC))
            ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);

        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_wrong"), ChallengeController.instance.GetAudioClipTryAgain() });
	}
}
