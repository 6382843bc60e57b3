/*
 * Runs a matching round in which an object sticker is shown and the player taps which of two
 * profession stickers goes with it. Start sets up the asset lookup paths, the three levels and the
 * nine object–profession pairs. It also sizes the card and options from the canvas width, then
 * launches the StartGame coroutine. StartGame checks for a won level, advances currentLevel, takes
 * the next unpicked pair and builds option buttons from a template. A correct tap runs
 * OnDropCorrect, which animates and restarts StartGame; a wrong tap only plays feedback. The
 * rounds share state through currentLevel, data with its picked flags, and current.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public class Challenge_LIN_VIS_Vocabulary_Professions_1 : Challenge
{
    /// <summary>
    /// One round's pairing: level is the 1-based level it belongs to, element names the object
    /// sticker and sound, and correct names the matching profession. picked is set once StartGame
    /// uses the pair, so the pair is not shown again.
    /// </summary>
    public class ProfessionMatch 
    {
    
    	public int level;
    	public string element;
    	public string correct;
    	public bool picked;
    
    	public ProfessionMatch(int _l, string _e, string _c)
    	{
    		level = _l;
    		element = _e;
    		correct = _c;
    		picked = false;
    	}
    }
    public enum ActivitySlug
    {
    	LIN_VIS_Vocabulary_Professions_1
    }
    [Header ("Challenge_LIN_KIN_Classify_Words_Syllables_1")]
    public int currentLevel;

        public static Challenge_LIN_VIS_Vocabulary_Professions_1 instance;
    /// <summary>
    /// After Start, data holds every pair in shuffled order, while professions is the pool from
    /// which both the answer and the distractor sticker names are taken.
    /// </summary>
    public List<ProfessionMatch> data = new List<ProfessionMatch>();
    public List<string> professions = new List<string>();
    public ActivitySlug slug;

    /// <summary>
    /// Set by StartGame to the pair on screen, then read when the option buttons, sticker and
    /// prompt sound are built.
    /// </summary>
    ProfessionMatch current;

    
    public RectTransform imageCard;
    public GameObject prefabOption;

    public GameObject center;

    AudioPlayer m_audioPlayer;
    CanvasGroup canvasGroupMain;
    HorizontalLayoutGroup optionsHLG;
    public UIParticleSystemFX uIParticleSystemFX;
    private string UNAME_AC = "";

    NorriRex.Level[] challengeLevels;

    NorriRex.Level level;
    VFS vfs;
    VFS soundsVfs;

    /// <summary>
    /// A quarter of the canvas width, set in Start. For example, a width of 1200 gives 300, so the
    /// card and each option are 540 square with 30 spacing between options.
    /// </summary>
    float blockSize;

    void Awake () 
    {
        instance = this;

        m_audioPlayer = gameObject.GetComponent <AudioPlayer> ();
    
        if (m_audioPlayer == null)
        {
            m_audioPlayer = gameObject.AddComponent <AudioPlayer> ();
        }
        
        canvasGroupMain = GetComponent <CanvasGroup> ();
        // Options are cloned as siblings of prefabOption, so the layout group that spaces them
        // sits on that shared parent.
        optionsHLG = prefabOption.transform.parent.GetComponent <HorizontalLayoutGroup> ();
    }

    void Start ()
    {
        
        // In the Windows editor the language is forced before the language-coded asset paths below
        // are built.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            DataController.lang = DataController.LANGUAGE.ES;
            
        }
        
        
        Challenge.complexity = Challenge.TypeComplexity.Moderate;
        
	    vfs = new VFS (new string[]{});

        soundsVfs = new VFS(new string[]{});

        
        //SELECT THE LOCATION OF THE ASSETS DEPENDING IF THE CHALLENGE IS USING ASSET BUNDLES OR NOT
        if(ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            
            vfs.AddLocation ("/");

            vfs.AddLocation ("/" + DataController.lang.ToString().ToUpper() + "/");
            

            soundsVfs.AddLocation ("/" + DataController.lang.ToString().ToUpper() + "/");

            soundsVfs.AddLocation ("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            

        }
        else
        {

            vfs.AddLocation ("AssetBundle/Stickers/");
            vfs.AddLocation ("AssetBundle/Challenges/LIN_VIS_Vocabulary_Professions_1/");
            vfs.AddLocation ("AssetBundle/Challenges/LIN_VIS_Vocabulary_Professions_1/"+ DataController.lang.ToString().ToUpper() +"/");
            vfs.AddLocation ("AssetBundle/Challenges/LIN_VIS_Vocabulary_Professions_1/prefabs/");
            

            //LOCATION OF THE SOUNDS
            soundsVfs.AddLocation ("AssetBundle/Challenges/LIN_VIS_Vocabulary_Professions_1/"+ DataController.lang.ToString().ToUpper()  +"/Sounds/");
             soundsVfs.AddLocation ("AssetBundle/Challenges/LIN_VIS_Vocabulary_Professions_1/"+ DataController.lang.ToString().ToUpper()  +"/Sounds/Instructions/");

            soundsVfs.AddLocation ("AssetBundle/Challenges/LIN_VIS_Vocabulary_Professions_1/Sounds/");

            //if sound is part of  Global Sounds
            soundsVfs.AddLocation ("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper()  + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper()  + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper()  + "/");

        }
        
        GetSizesCanvas(gameObject);
        
        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        
        //SELECT THE LEVELS
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Vocabulary_Professions_1:
                challengeLevels = new NorriRex.Level[3];
                
                challengeLevels[0] = new NorriRex.Level(1, 2);
				challengeLevels[1] = new NorriRex.Level(2, 2);
				challengeLevels[2] = new NorriRex.Level(3, 2);
				
				// Each level owns three pairs, and StartGame uses them one per round in the order
				// the shuffle leaves them.
				data.Add (new ProfessionMatch(1, "pet_carrier", "vet"));
				data.Add (new ProfessionMatch(1, "brush", "artist"));
				data.Add (new ProfessionMatch(1, "police_hat", "police"));
				
				data.Add (new ProfessionMatch(2, "stethoscope", "doctor"));
				data.Add (new ProfessionMatch(2, "blackboard", "teacher"));
				data.Add (new ProfessionMatch(2, "bread", "baker"));
				
				data.Add (new ProfessionMatch(3, "ruler", "architect"));
				data.Add (new ProfessionMatch(3, "wrench", "plumber"));
				data.Add (new ProfessionMatch(3, "firefighter_hose", "firefighter"));

				professions = new List<string>{"vet", "artist", "police", "doctor", "teacher", "baker", "architect", "plumber", "firefighter"};

                break;
            default:
                break;
        }
        
        // Shuffling the whole list varies the order within each level between runs, because
        // StartGame filters by level while keeping list order.
        MathUtils.Shuffle (data);
        
        blockSize = widthCanvas / 4;

		imageCard.sizeDelta = Vector2.one * blockSize * 1.8f;
		prefabOption.GetComponent <RectTransform>().sizeDelta = Vector2.one * blockSize * 1.8f;
		
		optionsHLG.spacing = blockSize /10;
        
        // The main group stays hidden and blocks input until StartGame has built the round and
        // fades it in.
        canvasGroupMain.interactable = false;
        canvasGroupMain.alpha = 0;

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer ();
        ChallengeController.instance.ShowUICanvas ();

        ChallengeController.instance.leverBar.SetLevelInfo (challengeLevels);
        
        StartCoroutine (StartGame ());
    }
    
    void ClearGame ()
    {
        canvasGroupMain.interactable = false;
        canvasGroupMain.alpha = 0;
        
        // Only active children are destroyed, so the template survives; clones need
        // SetActive(true), which shows the template itself stays inactive.
        foreach (Transform t in prefabOption.transform.parent)
        {
        	if(t.gameObject.activeInHierarchy)
            	Destroy (t.gameObject);
        }
    }
    
    IEnumerator StartGame (float startDelay = 0.5f)
    {
        // The level is read before the delay, indexed by the 0-based currentLevel.
        level = challengeLevels [currentLevel];
        yield return new WaitForSeconds (startDelay);
        
        ClearGame ();
        
        if (level.CheckIfWin ())
        {
            UIViewsController.instance.companionMsg.HideMessageNow ();
            
            //SELECT NEXT LEVEL TO PLAY
            currentLevel += 1;
            // With three levels, winning index 2 makes currentLevel 3, which is not below 3, so
            // the challenge is flagged as finished and no new round is built.
            if (currentLevel >= challengeLevels.Length)
            {
                Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
            }

            //HIDE THE MAIN CANVAS
            ChallengeController.instance.HideUICanvas ();
            //SHOW LEVEL COMPLETED
            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
            //WAIT A FEW SECONDS TO SHOW CELEBRATION
            yield return new WaitForSeconds (Challenge.timeShowLevelCompleted);
            //HIDE OR CHANGE ACCORDING TO THE CHALLENGE
            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
        }
        
        if (!ChallengeController.instance.finishChallenge)
        {
			// pm.level is 1-based and currentLevel is 0-based, hence the +1. The first unpicked
			// pair for the level is taken, and if none remain, current keeps its previous value.
			foreach(ProfessionMatch pm in data)
			{
				if(pm.level == (currentLevel +1))
				{
					if(!pm.picked)
					{
						current = pm;
						pm.picked = true;
						break;
					}
				}
			}
        	
			// Asking for one distractor gives two options: one other profession and the correct
			// one, which PickProfessions returns in shuffled order.
			List<string> opts = PickProfessions (current.correct, 1);
        	
			optionsHLG.enabled = true;
	        
			// Sticker names follow "sticker_" + name + "_1", so the element "brush" loads
			// "sticker_brush_1"; options use the same pattern with the profession name.
			imageCard.GetComponent <Image>().sprite = vfs.Get <Sprite> ("sticker_"+ current.element +"_1");
			imageCard.name = current.element;
			
			imageCard.transform.localPosition = Vector2.zero;
			imageCard.transform.localScale = Vector2.one;
			
			imageCard.gameObject.SetActive (true);

			foreach (string opt in opts)
			{
				GameObject go = Instantiate (prefabOption, prefabOption.transform.parent);
				go.name = opt;
				go.GetComponent <Image>().sprite = vfs.Get <Sprite> ("sticker_"+ opt +"_1");
				
				if(opt == current.correct)
				{
					// The lambda captures the foreach variable, which is fresh on each pass in C#,
					// so each button reports its own profession name.
					go.GetComponent<Button>().onClick.AddListener (delegate {OnDropCorrect (opt); });	
				}
				else
				{
					go.GetComponent<Button>().onClick.AddListener (delegate {OnDropWrong (opt); });	
				}
				
				go.SetActive (true);
				
			}
			
			// The canvas fades in over half a second but only becomes interactable after the
			// prompt and the object's sound have played.
			LeanTween.alphaCanvas (canvasGroupMain, 1, 0.5f);
			ChallengeController.instance.ShowUICanvas ();
        	
        	
        	// The message call returns a duration, and the coroutine waits that long so the object
        	// sound does not overlap the spoken prompt.
        	float _timeToshowEnterIndistractible = UIViewsController.instance.companionMsg.ShowMessageByID("companion_which_character_uses_this_element", soundsVfs, false);
			yield return new WaitForSeconds(_timeToshowEnterIndistractible);
			
			// The clip is named after the element, except "firefighter_hose", which plays the clip
			// "hose".
			sounds[0].PlayOneShot(soundsVfs.Get<AudioClip>((current.element == "firefighter_hose" ? "hose" : current.element)));
			yield return new WaitForSeconds(0.5f);
			
			
			canvasGroupMain.interactable = true;
        }
    }
    
    
    void hideCard ()
    {
    	imageCard.gameObject.SetActive (false);
    }
    
    /// <summary>
    /// Fills UNAME_AC from the slug, and each answer handler calls it before reporting the tapped
    /// option.
    /// </summary>
    void SetACBySlug()
    {
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Vocabulary_Professions_1:
                UNAME_AC = "UAC_DVOPR1";
                break;
        }
    }
    
    public void OnDropCorrect (string id)
    {      
    	// The layout group is turned off so it does not reposition the chosen option while
    	// LeanTween moves it.
    	optionsHLG.enabled = false;
    	
    	SetACBySlug();
        
        if(!string.IsNullOrEmpty(UNAME_AC))
        {
            ChallengeController.instance.SetOptionInCard (id, true, UNAME_AC);
        }

    	canvasGroupMain.interactable = false;
    	
    	GameObject go = null;

    	// Every other active option is destroyed, leaving the tapped one to be animated toward the
    	// center.
    	foreach (Transform t in prefabOption.transform.parent)
    	{
    		if(t.name != id && t.gameObject.activeInHierarchy)
    		{
    			Destroy (t.gameObject);
    		}
    		else
    		{
    			go = t.gameObject;
    		}
    	}
    	
    	// The audio plays in sequence: success effect, then the spoken profession name, then a
    	// random congratulation.
    	m_audioPlayer.PlaySequence(sounds[0],new AudioClip[]{GetAudioClip("Touch/card_success", "EN"), soundsVfs.Get<AudioClip>(id), ChallengeController.instance.GetAudioClipRandomCongratulation()});
		UIViewsController.instance.companionMsg.HideMessageNow ();
        
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        
        uIParticleSystemFX.Play ();
        // The option moves for 1.5 s while the card moves for 1.8 s and shrinks over 2.5 s, after
        // which hideCard hides it. The next round starts after 4 s, so these tweens end first.
        LeanTween.move (go, center.transform, 1.5f).setEaseInOutSine();
		
		 LeanTween.move (imageCard.gameObject, center.transform, 1.8f).setEaseInElastic().setEaseOutSine();
		
		LeanTween.scale (go, Vector2.one * 1.5f, 1f).setEaseInOutSine();
		LeanTween.scale (imageCard.gameObject, Vector2.one * 0.01f,  2.5f).setEaseInOutSine().setOnComplete(hideCard);
    
    	StartCoroutine (StartGame (4));
    }   
    
    /// <summary>
    /// A wrong tap only reports and plays feedback; input stays enabled and the round continues
    /// until the correct option is tapped.
    /// </summary>
    public void OnDropWrong (string id)
    {
        SetACBySlug();
        
        if(!string.IsNullOrEmpty(UNAME_AC))
        {
            ChallengeController.instance.SetOptionInCard (id, false, UNAME_AC);
        }
        
        m_audioPlayer.PlaySequence(sounds[0],new AudioClip[]{GetAudioClip("Touch/card_wrong", "EN"), soundsVfs.Get<AudioClip>(id), ChallengeController.instance.GetAudioClipTryAgain()}) ;
    }
    
    public List<string> PickProfessions (string toExcludeAndReturn, int amount)
    {    	
    	// The shared professions list is reordered in place, so the distractors taken below change
    	// from call to call.
    	MathUtils.Shuffle (professions);
    	
    	List<string> elements = new List<string>();
    	int x = 0;
    	
    	foreach (string pm in professions)
    	{
    		if(pm != toExcludeAndReturn)
    		{
    			// Only entries other than the answer are counted. For example, with amount 1,
    			// answer "vet" and a shuffled order of vet, baker, ..., vet is skipped and baker
    			// is added, then the loop stops at the next entry.
    			if(x >= amount)
    			{
    				break;
    			}
   				
   				elements.Add (pm);
   				x++;
    		}
    	}
    	
    	// The correct answer is added after the shuffled distractors, and the result is shuffled
    	// again so its position varies. If amount is larger than the number of other professions,
    	// every other profession is returned.
    	elements.Add (toExcludeAndReturn);
    	MathUtils.Shuffle (elements);
    	 
    	return elements;
    }    
    
}
