/*
 * Runs a syllable classification round game. Start loads the chosen slug's per-level word lists,
 * bucket syllable counts and win targets, sets up the asset lookups and the layout sizes, then
 * starts the StartGame coroutine. Each pass of StartGame clears the containers and advances the
 * level when the level object reports a win. It then spawns the level's words from the shuffled
 * list and one bucket per syllable count. OnDropCorrect and OnDropWrong receive a word id, record
 * each answer and restart StartGame once enough correct drops arrive. currentLevel, wordCount and
 * colorIndex carry state between these calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_KIN_Classify_Words_Syllables_1 : Challenge {
	/// <summary>
	/// Selects which word set Start loads, but only when the static activitySlug is still null.
	/// </summary>
	public enum ActivitySlug {
		LIN_KIN_Classify_Words_Syllables_1,LIN_KIN_Classify_Words_Syllables_2
	}

	[Header("Challenge_LIN_KIN_Classify_Words_Syllables_1")]
	public int currentLevel;
	/// <summary>
	/// Assigned in Awake; the bucket's button reaches PlayBucketSound through it.
	/// </summary>
	public static Challenge_LIN_KIN_Classify_Words_Syllables_1 instance;
	public ActivitySlug slug;
	/// <summary>
	/// Static, so a value already assigned when Start runs takes priority over the serialized slug.
	/// </summary>
	public static string activitySlug;
	public Color32[] colors;
	/// <summary>
	/// Index of the next word's color. It wraps to 0 after the last entry and is never reset, so
	/// colors keep cycling across rounds and levels.
	/// </summary>
	int colorIndex=0;
	private List<SylWord> words = new List<SylWord>();
	/// <summary>
	/// One array per level holding the syllable counts that get a bucket, indexed by currentLevel.
	/// </summary>
	private List<int[]> sylPerLevel = new List<int[]>();
	/// <summary>
	/// Correct drops needed to end a level's round. It also caps how many words are spawned.
	/// Indexed by currentLevel.
	/// </summary>
	int[] wordsToWin;
	public Transform containerOptions;
	public Transform containerDropZone;
	private GridLayoutGroup glgOptions;
	private GridLayoutGroup glgBuckets;
	private AudioPlayer m_audioPlayer;
	private NorriRex.Level[] challengeLevels;
	private NorriRex.Level level;
	private VFS vfs;
	private VFS soundsVfs;
	private float blockSize;
	/// <summary>
	/// Correct drops in the current round; ClearGame zeroes it and OnDropCorrect compares it with
	/// wordsToWin.
	/// </summary>
	private int wordCount=0;
	/// <summary>
	/// Bucket cell scale picked by bucket count minus one: two buckets use 1.5 and three use 1.
	/// </summary>
	private float[] bucketSize=new float[]{1.5f,1.5f,1};

	#region analytics variables
	string UNAME_AC = "";
	#endregion
	
	private void Awake () {
		instance=this;
		glgOptions=containerOptions.GetComponent<GridLayoutGroup> ();
		glgBuckets=containerDropZone.GetComponent<GridLayoutGroup> ();
		m_audioPlayer=GetComponent<AudioPlayer>();
	}
	void Start () {
		activitySlug = activitySlug == null ? slug.ToString() : activitySlug;
		Challenge.complexity = Challenge.TypeComplexity.Moderate;
		vfs = new VFS ();
		soundsVfs=new VFS();
		// With an ABManager instance both file systems load from asset bundles using root and
		// language-named folders. Otherwise they read project folders under AssetBundle, and
		// sounds also search the shared name, colour, syllable and number folders.
		if (ABManager.GetInstance () != null) {
			vfs.useAB = true;
			soundsVfs.useAB = true;
			vfs.AddLocation ("/");
			vfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/");
			soundsVfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/");
			soundsVfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/Sounds/");
		} else {
			vfs.AddLocation ("AssetBundle/Challenges/LIN_KIN_Classify_Words_Syllables_1/");
			vfs.AddLocation ("AssetBundle/Challenges/LIN_KIN_Classify_Words_Syllables_1/" + DataController.lang.ToString ().ToUpper () + "/");
			vfs.AddLocation ("AssetBundle/Challenges/LIN_KIN_Classify_Words_Syllables_1/prefabs/");
			soundsVfs.AddLocation ("AssetBundle/Challenges/LIN_KIN_Classify_Words_Syllables_1/" + DataController.lang.ToString ().ToUpper () + "/Sounds/");
			soundsVfs.AddLocation ("AssetBundle/Challenges/LIN_KIN_Classify_Words_Syllables_1/"+ DataController.lang.ToString ().ToUpper () + "/Sounds/Instructions/");
			soundsVfs.AddLocation ("AssetBundle/Challenges/LIN_KIN_Classify_Words_Syllables_1/Sounds/");
			soundsVfs.AddLocation ("AssetBundle/Objects Names/"+ DataController.lang.ToString ().ToUpper () + "/");
			soundsVfs.AddLocation ("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString ().ToUpper () + "/");
			soundsVfs.AddLocation ("AssetBundle/Sounds Teacher/Syllables/"+ DataController.lang.ToString ().ToUpper () + "/");
			soundsVfs.AddLocation ("AssetBundle/Sounds Teacher/Numbers/"+ DataController.lang.ToString ().ToUpper () + "/");
		}
				
		GetSizesCanvas (gameObject);
		UIViewsController.instance.companionMsg.SetBannerBlueColours ();

		// All three levels share one list. SylWord's first argument is the 1-based level, which
		// StartGame compares with currentLevel+1.
		switch (activitySlug) {
			case "LIN_KIN_Classify_Words_Syllables_1":
				challengeLevels=new NorriRex.Level[] {
					new NorriRex.Level(1,1),
					new NorriRex.Level(2,1),
					new NorriRex.Level(3,1),
				};
				wordsToWin=new int[]{6,6,6};
				sylPerLevel.Add(new int[]{2,3});
				words.Add(new SylWord(1,"volcano"));
				words.Add(new SylWord(1,"glass"));
				words.Add(new SylWord(1,"green"));
				words.Add(new SylWord(1,"wind"));
				words.Add(new SylWord(1,"summer"));
				words.Add(new SylWord(1,"kite"));
				words.Add(new SylWord(1,"deer"));
				words.Add(new SylWord(1,"vaccine"));
				words.Add(new SylWord(1,"travel"));
				words.Add(new SylWord(1,"dress"));
				words.Add(new SylWord(1,"sailboat"));
				words.Add(new SylWord(1,"vessel"));
				
				sylPerLevel.Add(new int[]{2,4});
				words.Add(new SylWord(2,"candle"));
				words.Add(new SylWord(2,"glass_vidrio"));
				words.Add(new SylWord(2,"life"));
				words.Add(new SylWord(2,"flight"));
				words.Add(new SylWord(2,"fan"));
				words.Add(new SylWord(2,"neighborhood"));
				words.Add(new SylWord(2,"vitamin"));
				words.Add(new SylWord(2,"vain"));
				words.Add(new SylWord(2,"fiddle"));
				words.Add(new SylWord(2,"twenty"));
				words.Add(new SylWord(2,"vegetables_2"));
				
				sylPerLevel.Add(new int[]{3,4});
				words.Add(new SylWord(3,"window"));
				words.Add(new SylWord(3,"victory"));
				words.Add(new SylWord(3,"brave"));
				words.Add(new SylWord(3,"holiday"));
				words.Add(new SylWord(3,"violinist"));
				words.Add(new SylWord(3,"venomous"));
				words.Add(new SylWord(3,"vegetation"));
				words.Add(new SylWord(3,"embarrassing"));
				words.Add(new SylWord(3,"vegetables"));
				words.Add(new SylWord(3,"dress"));
				words.Add(new SylWord(3,"viper"));
				words.Add(new SylWord(3,"violet"));
				words.Add(new SylWord(3,"living_place"));
				break;
			case "LIN_KIN_Classify_Words_Syllables_2":
				challengeLevels=new NorriRex.Level[] {
					new NorriRex.Level(1,1),
					new NorriRex.Level(2,1),
					new NorriRex.Level(3,1),
				};
				wordsToWin=new int[]{4,4,4};
				sylPerLevel.Add(new int[]{2,3});
				words.Add(new SylWord(1,"yoga"));
				words.Add(new SylWord(1,"yatch"));
				words.Add(new SylWord(1,"clown"));
				words.Add(new SylWord(1,"yolk"));
				words.Add(new SylWord(1,"ray"));
				words.Add(new SylWord(1,"yesterday"));
				words.Add(new SylWord(1,"jewel"));
				words.Add(new SylWord(1,"mare"));

				sylPerLevel.Add(new int[]{2,3,4});
				words.Add(new SylWord(2,"cast"));
				words.Add(new SylWord(2,"papaya"));
				words.Add(new SylWord(2,"coyote"));
				words.Add(new SylWord(2,"mayonnaise"));
				words.Add(new SylWord(2,"beach"));
				words.Add(new SylWord(2,"legend"));
				words.Add(new SylWord(2,"injection"));
				
				sylPerLevel.Add(new int[]{2,3,4});
				words.Add(new SylWord(3,"to_help"));
				words.Add(new SylWord(3,"stream"));
				words.Add(new SylWord(3,"yogurt"));
				words.Add(new SylWord(3,"breakfast"));
				words.Add(new SylWord(3,"essay"));
				words.Add(new SylWord(3,"parrot_2"));
				words.Add(new SylWord(3,"papaya"));
				break;
		}
		// Shuffling once here means each round takes the first matching words in a random order,
		// and the color sequence also differs per run.
		MathUtils.Shuffle(words);
		MathUtils.Shuffle(colors);
		// Layout scales from a quarter of the canvas width. For example, a width of 800 gives
		// blockSize 200, so word cells are 300 by 100 with 20 spacing, in two columns.
		blockSize=widthCanvas/4;

		glgOptions.constraintCount = 2;
		glgOptions.cellSize=new Vector2(blockSize*1.5f,blockSize/2f);
		glgOptions.spacing=Vector2.one*(blockSize/10);
		
		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer ();
		ChallengeController.instance.ShowUICanvas ();
		ChallengeController.instance.leverBar.SetLevelInfo (challengeLevels, 0);
		StartCoroutine(StartGame());
	}
	/// <summary>
	/// Removes every spawned word and bucket and zeroes the correct-drop counter.
	/// </summary>
	void ClearGame(){
		wordCount=0;
		foreach (Transform item in containerOptions) {
			Destroy(item.gameObject);
		}
		foreach (Transform item in containerDropZone) {
			Destroy(item.gameObject);
		}
	}
	/// <summary>
	/// The level is read before the delay. After clearing, a win advances currentLevel, and the new
	/// round is built only if the challenge isn't finished.
	/// </summary>
	IEnumerator StartGame(float startDelay=0.5f){
		level=challengeLevels[currentLevel];

		yield return new WaitForSeconds (startDelay);
		ClearGame();
		
		//Check if game is completed
		if(level.CheckIfWin ()){
			UIViewsController.instance.companionMsg.HideMessageNow ();
			currentLevel++;
			//is game finish?
			if(currentLevel>=challengeLevels.Length){
				Debug.Log("<challenge> - GAME COMPLETE!!");
				ChallengeController.instance.finishChallenge=true;
			}
			//show animation advance to the next level
			ChallengeController.instance.HideUICanvas ();
			// Shows the level-completed animation, waits timeShowLevelCompleted seconds, then
			// finishes it before the next round starts.
			SetCameraElements3DInLevelCompleted (currentLevel, GetComponent<Canvas> ());
			yield return new WaitForSeconds (timeShowLevelCompleted);
			FinishLevelCompleted (GetComponent<Canvas> (), currentLevel);
		}
		//Start the new round or level
		if(!ChallengeController.instance.finishChallenge){
			ChallengeController.instance.ShowUICanvas ();
			UIViewsController.instance.companionMsg.ShowMessageByID ("companion_classify_words_by_syllable", soundsVfs);
			//Create the options----------
			//Allow to set the grid position
			glgOptions.enabled=true;
			// Walks the shuffled list, spawning only this level's words until the target is
			// reached. For example, slug 1's first level holds 12 words and spawns the first 6
			// found. A level with fewer words than its target spawns them all.
			int wordCount=wordsToWin[currentLevel];
			int wordPacher=0;
			foreach (SylWord item in words) {
				if(wordPacher==wordCount)break;
				if(item.level==currentLevel+1){
					GameObject tempWord=Instantiate(vfs.Get<GameObject>("Word"),containerOptions);
					// Each word gets its id, display text, syllable count, the cell height and the
					// next color.
					tempWord.GetComponent<LIN_KIN_Classify_Words_Syllables_Word> ().Set (item.id,DataController.instance.GetTextNameCharacter(item.idNormalized),item.syllables.Count,glgOptions.cellSize.y,colors[colorIndex]);
					if(colorIndex<colors.Length-1){
						colorIndex++;
					}else{
						colorIndex=0;
					}
					wordPacher++;
				}
			}
			//wait for set the grid
			yield return new WaitForSeconds (0.2f);
			glgOptions.enabled=false;
			//Create the dropzone----------
			//pick sylable array for the drop zone
			int[] currentSylPerLevel=sylPerLevel[currentLevel];

			//Allow to set the grid position
			glgBuckets.constraintCount=currentSylPerLevel.Length;
			// For example, {2,3} has length 2, so bucketSize[1]=1.5 gives square cells
			// 1.5*blockSize wide. {2,3,4} uses bucketSize[2]=1.
			glgBuckets.cellSize=Vector2.one*blockSize*bucketSize[currentSylPerLevel.Length-1];
			glgBuckets.spacing=Vector2.one*(blockSize/7);

			glgBuckets.enabled=true;
			// One bucket per syllable count, each given that count as its value.
			foreach (int item in currentSylPerLevel) {
				GameObject tempBucket=Instantiate(vfs.Get<GameObject>("Bucket"),containerDropZone);
				tempBucket.GetComponent<LIN_KIN_Classify_Words_Syllables_Bucket> ().Set (item,vfs.Get<Sprite>("textures/bucket"),glgBuckets.cellSize);
			}
			yield return new WaitForSeconds (0.2f);
			glgBuckets.enabled=false;
		}
	}
	/// <summary>
	/// Maps the slug to the analytics code sent with every answer. An unmatched slug leaves
	/// UNAME_AC unchanged.
	/// </summary>
	void SetACBySlug()
	{
		switch (activitySlug) {
			case "LIN_KIN_Classify_Words_Syllables_1":
				UNAME_AC = "UAC_CAWSY1";
			break;
			case "LIN_KIN_Classify_Words_Syllables_2":
				UNAME_AC = "UAC_CAWSY2";
			break;
		}
	}
	
	public void OnDropCorrect(string id){
		SetACBySlug ();
		ChallengeController.instance.SetOptionInCard(id, true,UNAME_AC);
		wordCount++;
		// With a target of 6, the first five correct drops only play the success sound. The sixth
		// adds a congratulation, raises the level bar and restarts StartGame after 3 seconds,
		// where CheckIfWin decides whether the level advances.
		if(wordCount==wordsToWin[currentLevel]){
			m_audioPlayer.PlaySequence(sounds[0],new AudioClip[]{ GetAudioClip("Touch/card_success","EN"),ChallengeController.instance.GetAudioClipRandomCongratulation(false)});
			UIViewsController.instance.companionMsg.HideMessageNow ();
			ChallengeController.instance.leverBar.IncreaseLevelBar();
			StartCoroutine(StartGame(3));
		}else{
			aEnv.PlayOneShot (GetAudioClip("Touch/card_success","EN"));
		}
	}
	/// <summary>
	/// Records the wrong answer and plays the wrong sound then a try-again clip. The correct-drop
	/// counter is unchanged.
	/// </summary>
	public void OnDropWrong(string id){
		SetACBySlug ();
		ChallengeController.instance.SetOptionInCard(id, false,UNAME_AC);
		m_audioPlayer.PlaySequence(sounds[0],new AudioClip[]{ GetAudioClip("Touch/card_wrong","EN"),ChallengeController.instance.GetAudioClipTryAgain()});
	}
	
	//called by sentence in ccontainer
	public void PlayWordAudio(string id){
		// Stopping first keeps a previous word or bucket clip from overlapping the new one.
		aEnv.Stop ();
		aEnv.PlayOneShot (soundsVfs.Get<AudioClip>(id));
	}
	public void PlayBucketSound(int number){
		aEnv.Stop ();
		// Plays the clip named after the number, such as "3", followed by the "syllables" clip.
		m_audioPlayer.PlaySequence(aEnv,new AudioClip[]{soundsVfs.Get<AudioClip>(number .ToString()),soundsVfs.Get<AudioClip>("syllables")});
	}
}
