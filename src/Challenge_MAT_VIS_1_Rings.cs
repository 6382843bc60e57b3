/*
 * Runs a ring-tossing counting round: the companion swings side to side, a tap throws a ring, and
 * towers slide in whose numbers add up to the ring goal. Awake loads the environment, the arrow,
 * ten tower prefabs and the ring through a VFS whose search paths depend on whether ABManager
 * exists. Start sets up the UI, places the first towers and plays the intro before switching to
 * Playing. AddRing counts one ring per call toward ringGoal and, once the goal is reached,
 * advances phase and level through ResetGame or ends through Finished. FixedUpdate and Update act
 * only while gameStatus is Playing, and a throw also needs canTrow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Challenge_MAT_VIS_1_Rings : Challenge {
	/// <summary>
	/// Set in Awake, so it points at the most recently awakened instance.
	/// </summary>
	public static Challenge_MAT_VIS_1_Rings instance;

	public enum GAME_STATUS
	{
		Loading,
		Playing,
		Pause,
		GameOver
	}			
	
	public GAME_STATUS gameStatus;
	

	[Header("UI Settings")]
	public Button buttonPlay;
	[Header("Game Settings")]
	public Transform 		arrowIndicator;
	public ParticleSystem 	particleRingOk;

	[Header("Tower Settings")]
	public Color 			towerSegmentCompleteColor;
	public ParticleSystem 	particleTowerNumber;
	public LayerMask 		towerLayer;
	
	/// <summary>
	/// Filled in Awake from the children of the environment's "Zones" object. PutRingTowers reads
	/// zones 0 to 2 and child slots 0 to 2 of each zone, so three zones with three children each
	/// are needed.
	/// </summary>
	public List<Transform> 	ringTowerZones 	= new List<Transform>();
	/// <summary>
	/// Holds the transform of the loaded ring_fit prefab; Awake does not instantiate it.
	/// </summary>
	[HideInInspector]
	public Transform 		ringFit;

	/// <summary>
	/// Level and phase together choose the tower layout in PutRingTowers. AddRing moves them
	/// forward through level 1 phases 1 to 3, then level 2 phases 1 to 3, then level 3 phase 1.
	/// </summary>
	[Range(1,3)]
	public int 				level			= 1;
	[Range(1,3)]
	public int 				phase			= 1;			
	/// <summary>
	/// Rings counted toward the current towers; reset to 0 when the goal is reached.
	/// </summary>
	private int 			ringCurrent;
	/// <summary>
	/// Sum of the towerNumber values of the towers shown this round.
	/// </summary>
	private int 			ringGoal;
	/// <summary>
	/// Cap that GetRandomNumbers applies to its picks. PutRingTowers raises it to 30 for FSC and to
	/// 25 for level 3; level 2 leaves it as it stands.
	/// </summary>
	public int 				maxTowerSumTotal = 10;
	/// <summary>
	/// Ten towers built in Awake. Entry i comes from prefab ring_tower_ with number i + 1, so picks
	/// from GetRandomNumbers are used as indexes into this list.
	/// </summary>
	[HideInInspector]
	public List<RIN_Tower> ringTowersList = new List<RIN_Tower>();	
	private Transform 		companionTransform;
	private Transform 		ring;
	private RIN_Ring 		rinRing;		
	/// <summary>
	/// Base swing frequency. PlayNumberSound adds 0.1 on each call, and nothing shown lowers it
	/// again.
	/// </summary>
	private float 			rotationSpeed 	= 0.8f;
	/// <summary>
	/// Swing amplitude in degrees on each side.
	/// </summary>
	private int 			maxRotation 	= 25;				
	[HideInInspector]
	public int 				timesIncorrect;
	[HideInInspector]
	public int 				ringsObtain;

	[Header("AUDIO")]
	public AudioSource 		audioSuccess;
	public AudioSource 		audioWrong;	
	private Animator 		companionAnimator;		

	/// <summary>
	/// PrepareGame starts play directly only when this is false. On the first call from Start,
	/// RunGame starts play instead, after the intro.
	/// </summary>
	bool firstTime = true;

	/// <summary>
	/// vfs serves prefabs; soundsVfs serves audio and searches the language Sounds folder first.
	/// </summary>
	private VFS 			vfs;
	private VFS 			soundsVfs;	
	/// <summary>
	/// Blocks throws while towers slide out and back in; EnableUserInteraction sets it once the
	/// entry tween is over.
	/// </summary>
	private bool 			canTrow;

	/// <summary>
	/// Holds the tower indexes chosen for the round. The level 1 branch stores the tower's number
	/// here instead.
	/// </summary>
	[HideInInspector]
	public List<int>		randomNumbersToBeUsed;	
	
	
	
	/// <summary>
	/// Clips are added only when found, so a missing clip shifts every later clip down one index.
	/// </summary>
	private List<AudioClip> audioClipsInst;
	public Color32[] 		colors;


	void Awake(){
		instance 	= this;

        vfs         = new VFS();
        soundsVfs   = new VFS();

		// With ABManager present, paths are asset-bundle relative, language folder first.
		// Otherwise project paths under AssetBundle/Challenges are used, with the shared folder
		// searched before the language folder.
		if (ABManager.GetInstance() != null) {
			vfs.useAB = true;
			soundsVfs.useAB = true;

			vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
			vfs.AddLocation("/");

			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("/Sounds/");
		} else {
			vfs.AddLocation("AssetBundle/Challenges/MAT_VIS_1_Rings/");
			vfs.AddLocation("AssetBundle/Challenges/MAT_VIS_1_Rings/" + DataController.lang.ToString ().ToUpper () + "/");

			soundsVfs.AddLocation("AssetBundle/Challenges/MAT_VIS_1_Rings/" + DataController.lang.ToString ().ToUpper () + "/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Challenges/MAT_VIS_1_Rings/Sounds/");

		}

        // The placed instance is searched here, so the particles and zones found refer to the
        // scene objects.
        GameObject enviroment 	= vfs.Get<GameObject>("prefabs/Enviroment");
		enviroment = Instantiate(enviroment, Vector3.zero, Quaternion.identity);
		
		// Only direct children of the instantiated environment are matched by name; unmatched
		// children are ignored.
		foreach(Transform child in enviroment.transform)
		 {
             switch(child.name)
             {
	             case "Particle_RING":
	                particleRingOk 			= child.GetComponent<ParticleSystem>();
	                break;
	              case "Particle_TOWER":
	                particleTowerNumber  	= child.GetComponent<ParticleSystem>();
	                break;
	              case "Zones":
	                foreach(Transform cZones in child){
	              		ringTowerZones.Add (cZones);
	              	} 
	              	 break;   	
             }
         }	

		GameObject arrowObject = vfs.Get<GameObject>("prefabs/arrow");
    	arrowIndicator = Instantiate(arrowObject).transform;
 
	 	List<GameObject> ringGameObjects = new List<GameObject>();
	 	for(int i = 1; i < 11; i++){
 			// Pads to two digits, so i = 7 gives "07" and i = 10 gives "10".
 			string t = (i < 10) ? "0" + i : "" + i;
	 		GameObject towerPrefab = vfs.Get<GameObject>("prefabs/towers/ring_tower_" + t);
	 		ringGameObjects.Add (towerPrefab);
	 	}
	 	//ESTE CICLO INSTANCEA LAS TORRES PARA PODER SER ALEATORIAS
	 	foreach(GameObject g in ringGameObjects.ToArray()){
	 		// Each tower is created hidden, at a third of its size and turned 180 degrees;
	 		// PutRingTowers later shows and positions the ones in use.
	 		GameObject tower  			= Instantiate(g, Vector3.zero, Quaternion.identity);
	 		tower.transform.localScale 	= Vector3.one / 3.0f;
	 		tower.transform.Rotate(0, 180, 0);
	 		tower.SetActive(false);
	 		RIN_Tower rinTower 			= tower.GetComponent<RIN_Tower>();
	 		// Each tower gets its own copy of the tower particle, parented to its number so it
	 		// moves with the tower.
	 		ParticleSystem particle 	= Instantiate(particleTowerNumber); 
			particle.transform.SetParent(rinTower.numberTransform);
	 		particle.transform.localScale 		= Vector3.one;
	 		particle.transform.localPosition 	= new Vector3 (0, 0.3f, 0.2f); 		
	 		ringTowersList.Add(rinTower);
	 	}
	 	GameObject companionContainer 			= new GameObject("companionContainer");
	 	companionContainer.transform.position 	= Vector3.zero;
		//Posicioniento Obligatorio
		companion.transform.SetParent(companionContainer.transform);
		companionTransform 				= companion.transform;
		companionTransform.localPosition 		= Vector3.zero;
		companionContainer.transform.localScale = Vector3.one * 0.3f;
		companionAnimator 						= companion.GetComponent<Animator> ();
		companionAnimator.SetTrigger("stance");

		//Se instancea el modelo del aro y sus propiedades
		GameObject g2 				= Instantiate(vfs.Get<GameObject>("prefabs/ring_trow"), Vector3.zero, Quaternion.identity);
		g2.transform.localScale 	= Vector3.one / 4.0f;
		ring 						= g2.transform;
		rinRing 					= ring.GetComponent<RIN_Ring>();

		// The ring is tied to the companion transform, so later throws start from the companion.
		rinRing.Init(companionTransform);

		//Aro de color verde que se muestra como referencia cuando el aro naranja se engacha a una torre para validar
		//si falta mas o se paso del numero
		GameObject g3 	= vfs.Get<GameObject>("prefabs/ring_fit");
		ringFit 		= g3.transform;
 	}
  
	/// <summary>
	/// Order matters: instruction clips must be loaded before RunGame calls PlayIntro. PrepareGame
	/// places towers without starting play because firstTime is still true.
	/// </summary>
	void Start () {
		GetSizesCanvas(gameObject);

		UIViewsController.instance.companionMsg.SetBannerBlueColours();
		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();	
		ChallengeController.instance.ShowUICanvas();
        NorriRex.Level[] levelsConfiguration = new NorriRex.Level[] {
            new NorriRex.Level(1, 8)
        };
		ChallengeController.instance.leverBar.SetLevelInfo(levelsConfiguration, 0);
		
	
		PrepareInstructions();

		PrepareGame();
		ringsObtain = 0; 
		RunGame();
	}

	void FixedUpdate(){
		if(gameStatus == GAME_STATUS.Playing){
	        // Yaw follows 25 times the sine of time times (rotationSpeed + level times 0.1). At
	        // level 1 with speed 0.8 the factor is 0.9, so one full swing takes about 2π/0.9,
	        // roughly 7 seconds; the arrow copies the rotation.
	        companionTransform.rotation = Quaternion.Euler(0, maxRotation * Mathf.Sin (Time.time * (rotationSpeed + (level * 0.1f))), 0);
		 	arrowIndicator.rotation = companionTransform.rotation;	        
        }
	}

	void Update(){
		if(gameStatus == GAME_STATUS.Playing){
	        if(!rinRing.isFlying){
	        	// Despite its name, canFire is true when the pointer or first touch is over a UI
	        	// element, and a throw happens only when it is false.
	        	bool canFire = false;
	        	
				if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
					if(Input.touchCount > 0){		
						 canFire = EventSystem.current.IsPointerOverGameObject(Input.GetTouch (0).fingerId);	
					}
				}else{
					canFire = EventSystem.current.IsPointerOverGameObject();
				}

	        	// A throw also needs the ring to be back, which the isFlying check above ensures,
	        	// and canTrow to be set.
	        	if(!canFire && canTrow){
			        if (Input.GetMouseButtonDown(0)){
			        	PlayLaunchRing();
				        rinRing.Trow();
			        }
			    }
			}
        }
	}

	void ResetGame(){
		StartCoroutine(ResetGameDelayed());
	}

	/// <summary>
	/// Throws are blocked first. Each visible tower then slides 4 units toward negative x over 2
	/// seconds, and the 2.5 second wait lets that tween end before new towers are placed.
	/// </summary>
	IEnumerator ResetGameDelayed(){

		canTrow = false;
		yield return new WaitForSeconds (1);
		foreach(RIN_Tower rinTower in ringTowersList){
			if(rinTower.gameObject.activeInHierarchy){
				Vector3 startPosition = rinTower.transform.position;
				startPosition.x += -4;
				LeanTween.move(rinTower.gameObject, startPosition, 2).setEase (LeanTweenType.easeInCirc);
			}
		} 
		
		yield return new WaitForSeconds (2.5f);
		gameStatus = GAME_STATUS.Loading;

		
		
		// Clearing firstTime makes this PrepareGame call switch back to Playing at once.
		firstTime = false;
		PrepareGame();
	}

	void PrepareGame(){

		ClearRings();		
		PutRingTowers();

		if(!firstTime)
		{
			StartGame();
		}
	}

	/// <summary>
	/// Destroys every object tagged Disposable in the scene, not only those from this challenge.
	/// </summary>
	void ClearRings(){
		GameObject[] rings = GameObject.FindGameObjectsWithTag("Disposable");
        foreach(GameObject ring in rings){
            Destroy(ring);
        }
	}

	public void RunGame(){
		StartCoroutine(DoRunGame());
	}

	IEnumerator DoRunGame(){
		PlayIntro();
		yield return new WaitForSeconds (1);
		StartGame();		
	}	

	public void StartGame(){
		Debug.Log ("<challenge> - StartGame");

		gameStatus = GAME_STATUS.Playing;
	}	

	/// <summary>
	/// Rings are cleared and the companion is turned to face 180 degrees before the completed
	/// screen is shown for Challenge.timeShowLevelCompleted seconds.
	/// </summary>
	IEnumerator Finished(){
		ClearRings();
		yield return new WaitForSeconds (2);
		companion.transform.localRotation = Quaternion.Euler(0, 180, 0);
        ChallengeController.instance.finishChallenge = true;
		ChallengeController.instance.HideUICanvas();

		SetCameraElements3DInLevelCompleted(1, GetComponent<Canvas>());

        yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
		
		FinishLevelCompleted(GetComponent<Canvas>(),1);
	}

	//Metodo para mostrar la torre numerica aleatoria
	void PutRingTowers(){
		// All ten towers are restored and hidden first, so only those picked below are visible.
		// Each multi-tower branch takes one slot per zone from posiciones without repeats, so no
		// two towers use the same slot index.
		ringGoal = 0;
		Transform seg 			= null;
		Transform segTransform 	= null;
		randomNumbersToBeUsed 	= new List<int>();
		List<int> posiciones 	= new List<int>(){0, 1, 2};
		int slotIndex 				= 0;

		//Se recorren todas las torrees que se instanciaron y las escondo
		foreach(RIN_Tower rinTower in ringTowersList){
			rinTower.Restore(); 
			rinTower.gameObject.SetActive(false);
		}

		if (DataController.instance.IsFSC())
		{
			maxTowerSumTotal = 30;
			// The upper bound is exclusive, so three distinct indexes from 1 to 9 are drawn.
			randomNumbersToBeUsed = GetRandomNumbers(1, 10, 3);
			Debug.Log ("<challenge> - 3 Tower");
			for(int i = 0; i < 3; i++){
				seg 			= ringTowerZones[i];
				slotIndex 			= UnityEngine.Random.Range(0, posiciones.Count);
				segTransform 	= seg.GetChild(posiciones[slotIndex]);				
				posiciones.RemoveAt(slotIndex);
				ringTowersList[randomNumbersToBeUsed[i]].transform.position 	= segTransform.position;
				ringTowersList[randomNumbersToBeUsed[i]].gameObject.SetActive (true);
				ringGoal += ringTowersList [randomNumbersToBeUsed[i]].towerNumber;										
			}

		}
		else
    	{
			switch (level) {
				//Un dígito (1-9)
				case 1:
					
					Debug.Log ("<challenge> - 1 Tower");
					seg 		= ringTowerZones[0];
					segTransform 	= seg.GetChild(UnityEngine.Random.Range(0, seg.childCount));
					// At level 1 the phase picks the tower directly: phase 1 uses tower 0, phase 3
					// uses tower 2. The zone 0 slot is random.
					ringTowersList [phase - 1].transform.position = segTransform.position;
					ringTowersList [phase - 1].gameObject.SetActive (true);
					ringGoal 	= ringTowersList [phase - 1].towerNumber;
					randomNumbersToBeUsed.Add (ringGoal);										
					
					break;
				//Dos dígitos resulatdo <= 5
				case 2:
					// Two distinct indexes from 0 to 4.
					randomNumbersToBeUsed = GetRandomNumbers(0, 5, 2);
					Debug.Log ("<challenge> - 2 Tower");
					for(int i = 0; i < 2; i++){
						seg 			= ringTowerZones[i];
						slotIndex 			= UnityEngine.Random.Range(0, posiciones.Count);
						segTransform 	= seg.GetChild(posiciones[slotIndex]);				
						posiciones.RemoveAt(slotIndex);
						ringTowersList[randomNumbersToBeUsed[i]].transform.position 	= segTransform.position;
						ringTowersList[randomNumbersToBeUsed[i]].gameObject.SetActive (true);
						ringGoal += ringTowersList [randomNumbersToBeUsed[i]].towerNumber;										
					}
					
					break;

				//Dos dígitos resulatdo > 5
				case 3:
					maxTowerSumTotal = 25;
					// Candidates are 5 to 8, since the bound is exclusive. Even the largest draw,
					// 8, 7 and 6, counts as 9 + 8 + 7 = 24, which is within 25.
					randomNumbersToBeUsed = GetRandomNumbers(5, 9, 3);
					Debug.Log ("<challenge> - 3 Tower");
					for(int i = 0; i < 3; i++){
						seg 			= ringTowerZones[i];
						slotIndex 			= UnityEngine.Random.Range(0, posiciones.Count);
						segTransform 	= seg.GetChild(posiciones[slotIndex]);				
						posiciones.RemoveAt(slotIndex);
						ringTowersList[randomNumbersToBeUsed[i]].transform.position 	= segTransform.position;
						ringTowersList[randomNumbersToBeUsed[i]].gameObject.SetActive (true);
						ringGoal += ringTowersList [randomNumbersToBeUsed[i]].towerNumber;										
					}
					break;
			}
    	}

    // Each shown tower starts 4 units to the right and eases back into its slot over inOutTime.
    // Throwing is re-enabled after the same time.
    float inOutTime = 2;
    foreach(RIN_Tower rinTower in ringTowersList)
    {
		if (rinTower.gameObject.activeInHierarchy)
		{
	    	Vector3 startPosition = rinTower.transform.position;
	    	Vector3 finalPosition = rinTower.transform.position;
	    	finalPosition.x += 4;
	    	rinTower.transform.position = finalPosition;
			LeanTween.move(rinTower.gameObject, startPosition, inOutTime).setEase (LeanTweenType.easeOutCirc);
		}
    }
    StartCoroutine(EnableUserInteraction(inOutTime));
	}

	IEnumerator EnableUserInteraction(float animationTime){
		yield return new WaitForSeconds (animationTime);
		canTrow = true;
	}

	/// <summary>
	/// Any ring reaching the goal, including a count above it, completes the towers. The random
	/// congratulation plays when the roll is 51 to 99, that is 49 times in 100.
	/// </summary>
	public void AddRing() {
		ringCurrent++;

		var cs = false;
		
		if(UnityEngine.Random.Range(0, 100) > 50)
		{
			cs = true;
			PlayCongratsSound();
		}
		
		Debug.Log ("<challenge><ring> - AddRing() Lv: " + level + " phase: " + phase + " // rc: " + ringCurrent + " rg: " + ringGoal);
		timesIncorrect = 0;
		
		if(ringCurrent >= ringGoal){
			StartCoroutine(SetIdleAnimation());
			audioSuccess.Play();
			
			timesIncorrect = 0;
			Debug.Log (" - Tower Completed");
			ringCurrent	= 0;


			ChallengeController.instance.leverBar.IncreaseLevelBar();
			
			// Level 3 ends after its first completed phase, so a run from level 1 phase 1 finishes
			// after seven completed rounds.
			if(phase < 3){
				if(level == 3){
					Debug.Log ("<challenge> - FINISH GAME");
					gameStatus = GAME_STATUS.GameOver;
					StartCoroutine(Finished());					
				}else{
					phase ++;					
					ResetGame();
				}
			}else{
				// After phase 3 the phase resets to 1 and the level rises. The congratulation
				// sound plays here unless the random roll above already played it.
				phase = 1;
				Debug.Log ("<challenge> - Finish level " + level);
				if(!cs)
				 	PlayCongratsSound();	

				if(level < 3){
					Debug.Log ("<challenge> - CONTINUE");
					level 				+= 1;					
					ResetGame();
				}else{
					Debug.Log ("<challenge> - FINISH GAME");
					gameStatus = GAME_STATUS.GameOver;
					StartCoroutine(Finished());
				}
			}
		}
	}

	IEnumerator SetIdleAnimation(){
		yield return new WaitForSeconds (4);
	}    

	/// <summary>
	/// Draws quantity distinct values from from to to - 1; quantity is clipped to the number of
	/// candidates. Each pick counts as value + 1 toward total. While total is above
	/// maxTowerSumTotal, each pick above 0 drops by one and total drops by one per pick. For
	/// example, picks [7, 8] with cap 10 start at total 17 and pass through [6, 7] at 15, [5, 6] at
	/// 13 and [4, 5] at 11, ending at [3, 4] with total 9.
	/// </summary>
	List<int> GetRandomNumbers(int from, int to, int quantity) {
		int total 		= 0;
		string numbers	= "";
		List<int> candidates 	= new List<int>();
		for(int i = from; i < to; i++){
			candidates.Add(i);
			numbers 	+= " " + i;
		}

		Debug.Log ("<challenge><ring> - Numbers " + numbers);

		if(quantity > candidates.Count){
			quantity = candidates.Count;
		}
		
		List<int> picked = new List<int>();

		for (int i = 0; i < quantity; ++i) {
		        int residx 	= UnityEngine.Random.Range(0, candidates.Count);
		        int result 	= candidates[residx];
		        total 		+= (result + 1);
		        candidates.RemoveAt(residx);
		        picked.Add(result);
		        Debug.Log ("<challenge><ring> - Ring In Tube " + result);
		} 
		Debug.Log ("<challenge><ring> Total Rings " + total);


		while(total > maxTowerSumTotal)
		{
			for(var i = 0; i < picked.Count; ++i)
			{
				// A pick already at 0 stays at 0, yet total still drops by one for it.
				picked[i] = picked[i] > 0 ? --picked[i] : picked[i];
				--total;
			}
		}

		return picked;	
	}

	/// <summary>
	/// Stored in order intro, try again, oh was close. If a clip is missing, the later ones move
	/// up, so index 1 may hold the oh was close clip.
	/// </summary>
	void PrepareInstructions(){
		
		audioClipsInst 					= new List<AudioClip>();

		AudioClip audio = soundsVfs.Get<AudioClip>("instructions/companion_intro_help_me_fit_rings");
		if(audio != null){
	    	audioClipsInst.Add(audio);
	    }
	    
	    audio = soundsVfs.Get<AudioClip>("instructions/companion_try_again");
		if(audio != null){
	    	audioClipsInst.Add(audio);
	    }

	    audio = soundsVfs.Get<AudioClip>("instructions/companion_oh_was_close");
		if(audio != null){
	    	audioClipsInst.Add(audio);
	    }
	}

	/// <summary>
	/// The intro clip name is also the key for the companion banner text. The banner stays up one
	/// second longer than the clip.
	/// </summary>
	public void PlayIntro(){
		if(audioClipsInst.Count > 0){
			string nameAudio 					= audioClipsInst[0].name;			
			UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(nameAudio));
			aEnv.clip							= audioClipsInst[0];
			aEnv.Play ();
			UIViewsController.instance.companionMsg.ShowMessage(aEnv.clip.length+1, false);
		}
	}

	public void PlayOhWasClose(){
		if(audioClipsInst.Count > 2){
			// Index 2 is only filled when all three instruction clips loaded.
			aEnv.clip	= audioClipsInst[2];
			aEnv.Play ();
		}
	}

	public void PlayTryAgain(){
		if(audioClipsInst.Count > 1){
			aEnv.clip	= audioClipsInst[1];
			aEnv.Play ();
		}
	}

	/// <summary>
	/// Sets the companion's throw trigger and plays the throw swish on aEnv without replacing its
	/// current clip.
	/// </summary>
	public void PlayLaunchRing(){
		companionAnimator.SetTrigger("trow");
		aEnv.PlayOneShot(soundsVfs.Get<AudioClip>("swish_air"));
	}

	public void PlayClingRing(){
		aEnv.PlayOneShot(soundsVfs.Get<AudioClip>("cling_ring"));
	}

	public void PlayCongratsSound(){
		StartCoroutine(PlayCongratsSoundCR());
	}

	IEnumerator PlayCongratsSoundCR(){
		yield return new WaitForSeconds(1);
		aEnv.PlayOneShot(ChallengeController.instance.GetAudioClipRandomCongratulation(false));
	}

	/// <summary>
	/// colors must not be empty, or the index is out of range.
	/// </summary>
	public Color32 GetColor(){
		return colors[UnityEngine.Random.Range(0, colors.Length)];
	}

	/// <summary>
	/// The number is turned into a string to look up its clip, and each call also speeds up the
	/// companion's swing by 0.1.
	/// </summary>
	public void PlayNumberSound(int n){
		aEnv.PlayOneShot(GetAudioClipTeacherNumber(n + ""));
		rotationSpeed 		+= 0.1f;
	}

}
