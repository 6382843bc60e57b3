/*
 * Runs a challenge in which floating numbered cells are combined to build a target number. Start
 * loads sounds and prefabs through VFS and runs PlayIntro, which orders the target lists and
 * begins the NewOption → NextNumber chain that announces a target and spawns cells summing to it
 * plus extras. OnNumberCompleted keeps only the cells that show the target and goes on through
 * EndNumber, which advances levelId via EndLevel after optionsPerLevel targets. IncorrectSum
 * breaks a cell back into smaller ones, and AmountCheck spawns more cells whenever its check
 * cannot reach the target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cells;
using NorriRex;

public class Challenge_MAT_NAT_1_Cells : Challenge {

	private GameObject MetaBallPrefab;

	public GameObject CellsContainer;
	/// <summary>
	/// Set by NextNumber after both announcement clips; the completion and overshoot checks compare
	/// against it.
	/// </summary>
	public int targetValue = 5;
	
	public float MinScale = 1.5f;
	public Vector2 SquishXLimits = new Vector2(1.0f, 1.0f);
	public Vector2 SquishYLimits = new Vector2(2.0f, 2.0f);
	/// <summary>
	/// Each spawned cell gets a rotation speed drawn uniformly between x and y.
	/// </summary>
	public Vector2 RotationSpeedLimits = new Vector2(-45.0f, 45.0f);

	public Canvas canvas;

	public GameObject cameraObj;
	
	private AudioClip createNumberClip;
	private AudioClip introClip;
	private AudioClip[] numberClips;
	public AudioSource rightAudio;
	public AudioSource wrongAudio;

	public AudioSource audioSource;
	
	private VFS vfs;

	/// <summary>
	/// Index of the current row of levels; reaching levels.Length (4) means every level is done.
	/// </summary>
	private int levelId;
	private int opId;
	/// <summary>
	/// Guards OnNumberCompleted against repeat calls until NewOption clears it.
	/// </summary>
	private bool levComp;

	internal DragObject dragging;
	internal bool mixingCells;

	private int optionsPerLevel = 2;
	/// <summary>
	/// Each row lists the targets for one level. Only opId 0 and 1 are used, so level 2 plays two
	/// of 4, 5 and 6.
	/// </summary>
	private int[][] levels = {new int[]{2,3}, new int[]{4,5,6}, new int[]{7,8}, new int[]{9,10}};
	
	private void Start() {
		complexity = TypeComplexity.Moderate;

		Level[] levelsPuzzle = new Level[levels.Length];
		for (int i = 0; i < levels.Length; i++){
			levelsPuzzle[i] = new Level((i+1), optionsPerLevel);
		}
		complexity = TypeComplexity.Moderate;
		ChallengeController.instance.challengeInitiated =  true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo(levelsPuzzle, 0, false);

		vfs = new VFS();
		// ------------------- LOAD AB -------------------
		if(ABManager.GetInstance() != null){
			vfs.useAB = true;
			vfs.AddLocation("/"+DataController.lang+"/");
			vfs.AddLocation("/");
		}else{
			vfs.AddLocation("AssetBundle/Challenges/MAT_NAT_1_Cells/");
			vfs.AddLocation("AssetBundle/Challenges/MAT_NAT_1_Cells/" + "Sounds/"+DataController.lang+"/");
			vfs.AddLocation("AssetBundle/Challenges/MAT_NAT_1_Cells/" + "Sounds/");
		}
		cameraObj.GetComponent<AudioSource>().clip = vfs.Get<AudioClip>("background_underground_stream_looping");
		cameraObj.GetComponent<AudioSource>().Play();

		// ------------------- Cells -------------------
		CellsContainer.GetComponent<CellsWatcher>().soundClip = vfs.Get<AudioClip>("positive_01");
		MetaBallPrefab = vfs.Get<GameObject>("Prefabs/cell");

		// ------------------- Background -------------------
		GameObject particles = vfs.Get<GameObject>("Prefabs/ParticlesBackgroundBig");
		Instantiate(particles);

		// ------------------- Hand -------------------
		GameObject hand1 = vfs.Get<GameObject>("Prefabs/Hint1");
		GameObject hand2 = vfs.Get<GameObject>("Prefabs/Hint2");
		handHint1 = Instantiate(hand1).GetComponent<Transform>();
		handHint2 = Instantiate(hand2).GetComponent<Transform>();

		// ------------------- Clips sound -------------------
		createNumberClip = vfs.Get<AudioClip>("companion_create_the_number");
		introClip = vfs.Get<AudioClip>("companion_intro_help_me_add_cells_set");
		numberClips = new AudioClip[10];
		// numberClips[i] is the spoken number i + 1, so NextNumber's n - 1 index requires 1 ≤ n ≤
		// 10.
		for (int i = 0; i < 10; i++) {
			numberClips[i] = GetAudioClipTeacherNumber( (i+1).ToString() );
		}

		StartCoroutine(PlayIntro());
	}

	private void Update() {
		// dragging is an object reference, tested as true while it is set and alive; once dragged
		// becomes true it stays true and ends the ShowHint loop.
		if (dragging) {
			dragged = true;
		}
	}

	private IEnumerator EndLevel() {
		ChallengeController.instance.finishChallenge = (levelId == 4) ? true : false;
		ChallengeController.instance.HideUICanvas();
		ChallengeController.instance.HideProgressBar();
		UIViewsController.instance.companionMsg.HideMessageNow();
		SetCameraElements3DInLevelCompleted(levelId, canvas);
		yield return new WaitForSeconds(timeShowLevelCompleted);
		FinishLevelCompleted(canvas, levelId);
		NewOption();
	}
	
	private void NewOption() {
		levComp = false;
		// Stops after the last level so NextNumber never indexes past the end of levels.
		if (levelId == levels.Length) return;

		StartCoroutine(NextNumber());
	}

	private const string ID_CARD = "UAC_CNPS";

	public void IncorrectSum(GameObject bubble) {
		string responseUserMarked = targetValue.ToString();
		ChallengeController.instance.SetOptionInCard(responseUserMarked, false, ID_CARD + responseUserMarked); // Tag Card Id

		Debug.Log("<challenge><ac> - IncorrectSum()");
		wrongAudio.Play();

		// The rejected cell's value is respawned at its position as pieces of at most levelId + 1.
		// For example, at levelId 1 a 5 becomes pieces of 1 or 2.
		int n = int.Parse(bubble.GetComponentInChildren<TextMesh>().text);
		Spawn(n, levelId + 1, bubble);
		
		// Destroy takes effect only at the end of the frame, so AmountCheck in this same call
		// still sees the child; the removed flag makes it skip the child.
		bubble.GetComponent<CollisionDetector>().removed = true;
		Destroy(bubble);
		
		AmountCheck();
	}

	public void AmountCheck() {
		Debug.Log("<challenge> - AmountCheck()");

		List<int> cells = new List<int>();
		for(int i = 0; i < CellsContainer.transform.childCount; i++) {
			Transform cell = CellsContainer.transform.GetChild(i);
			if (cell.GetComponent<CollisionDetector>() != null && !cell.GetComponent<CollisionDetector>().removed) {
				int value = int.Parse(cell.GetComponentInChildren<TextMesh>().text);
				// Stops without spawning if any live cell exceeds the target.
				if (value > targetValue) {
					Debug.LogError("<challenge> - This shouldn't happen");
					return;
				}
				cells.Add(value);
			}
		}
		cells.Sort();

		string p = "";
		foreach(int i in cells){
			p += i + " ";
		}
		Debug.Log("<challenge> - " + p);
		
		// Starts from the largest value and adds the rest in ascending order while the total stays
		// at or below the target. For target 5, [1,2,4] gives 4 + 1 = 5, which succeeds. [2,2,4]
		// stops at 4, so a 1 is spawned.
		int sum = cells[cells.Count - 1];
		cells.RemoveAt(cells.Count - 1);

		bool correct = false;

		foreach(int i in cells) {
			if (sum + i > targetValue) break;
			sum += i;
			if (sum == targetValue) {
				correct = true;
				break;
			}
		}

		if (!correct) Spawn(targetValue - sum, Mathf.Min(targetValue - 1, levelId + 1));
	}
	
	private void Spawn(int n, int rmax, GameObject src = null) {
		// The two viewport corners in world space; Random.Range takes the values in either order,
		// so positions fall anywhere between them at z = 0.
		Vector3 bottomLeft = Camera.main.ViewportToWorldPoint(Vector3.one);
		Vector3 topRight = Camera.main.ViewportToWorldPoint(Vector3.zero);

		while (n > 0) {
			Vector3 spawnPos = new Vector3(Random.Range(topRight.x, bottomLeft.x), Random.Range(topRight.y, bottomLeft.y), 0);

			var spawnedObject = Instantiate(MetaBallPrefab, spawnPos, Quaternion.identity);
			spawnedObject.transform.parent = CellsContainer.transform;

			spawnedObject.GetComponent<CollisionDetector>().parent = this;
			spawnedObject.GetComponent<DragObject>().parent = this;
			
			// Each piece is 1..rmax but never more than what is left, so the pieces sum to exactly
			// n. For example, n = 5 with rmax 2 could give 2, 2, 1.
			var k = Mathf.Min(n, Random.Range(1, rmax + 1));
			spawnedObject.GetComponent<CollisionDetector>().SetNumber(k);
			n -= k;

			spawnedObject.GetComponent<Mover>().movementSpeed = Random.Range(0.1f, 0.5f);
			SquishAndRotate sar = spawnedObject.GetComponent<SquishAndRotate>();

			if (src != null) spawnedObject.transform.position = src.transform.position;
			sar.rotationSpeedAngle = Random.Range(RotationSpeedLimits.x, RotationSpeedLimits.y);
		}
	}

	private void CleanCells() {
		// Destroy is deferred, so childCount and the indices stay valid while this loop runs.
		for (int i = 0; i < CellsContainer.transform.childCount; i++) {
			Destroy(CellsContainer.transform.GetChild(i).gameObject);
		}
	}

	private IEnumerator EndNumber(){
		opId++;

		audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation(false);
		audioSource.Play();
		ChallengeController.instance.ShowUICanvas();
		UIViewsController.instance.companionMsg.SetOneLineExpresion(DataController.instance.GetTextCompanion(audioSource.clip.name));
		UIViewsController.instance.companionMsg.ShowMessage(audioSource.clip.length + 1.5f, false);
		yield return new WaitForSeconds(audioSource.clip.length + 1.7f);

		// After optionsPerLevel solved targets, opId resets and levelId moves on; otherwise the
		// next target comes from the same row.
		if (opId >= optionsPerLevel) {
			opId = 0;
			levelId++;
			StartCoroutine(EndLevel());
		}else{
			NewOption();
		}
	}
	
	public void OnNumberCompleted() {
		if (levComp) {
			return;
		}
		
		levComp = true;

		for(int i = 0; i < CellsContainer.transform.childCount; i++) {
			GameObject bubble = CellsContainer.transform.GetChild(i).gameObject;
			// Children without a CollisionDetector, or whose text is not the target, are removed,
			// leaving only the finished cell.
			if(bubble.GetComponent<CollisionDetector>() == null || bubble.GetComponentInChildren<TextMesh>().text != targetValue.ToString()){
				Destroy(bubble);
			}
		}

		Debug.Log("<challenge><ac> - OnNumberCompleted()");

		ChallengeController.instance.leverBar.IncreaseLevelBar();

		string responseUserMarked = targetValue.ToString();
		string tagCardId = ID_CARD + responseUserMarked;
		ChallengeController.instance.SetOptionInCard(responseUserMarked, true, tagCardId); // Tag Card Id

		// Tag only wih correct success
		ChallengeController.instance.SetOptionInCardOnlySuccess(responseUserMarked, tagCardId);
		rightAudio.Play();
		StartCoroutine(EndNumber());
	}

	private IEnumerator NextNumber() {
		CleanCells();

		var n = levels[levelId][opId];

		audioSource.clip = createNumberClip;
		ChallengeController.instance.ShowUICanvas();
		UIViewsController.instance.companionMsg.SetOneLine(DataController.instance.GetTextActivities(audioSource.clip.name) + " " + n.ToString());
		UIViewsController.instance.companionMsg.ShowMessage(audioSource.clip.length + 1.5f, false);

		audioSource.Play();
		// The waits span frames, so the cells CleanCells destroyed are gone before spawning and
		// the GetChild calls below see only new cells.
		yield return new WaitForSeconds(audioSource.clip.length);
		
		audioSource.clip = numberClips[n - 1];
		audioSource.Play();
		yield return new WaitForSeconds(audioSource.clip.length);

		targetValue = n;

		// The integer Random.Range(1, 2) always returns 1, so m = n + levelId. For example, at
		// levelId 2 with n = 7, cells summing to 7 use pieces up to 3, and extras summing to 2 use
		// pieces up to min(6, 3).
		int m = n;
		int k = 1;

		if (levelId > 0) { m += Random.Range(1, 2); k++; }
		if (levelId > 1) { m += Random.Range(1, 2); k++; }
		if (levelId > 2) { m += Random.Range(1, 2); k++; }
		Spawn(targetValue, levelId + 1, null);
		Spawn(m - targetValue, Mathf.Min(targetValue - 1, levelId + 1));

		// A target of 2 shows a hand moving from the first spawned cell to the second, repeated
		// every few seconds until a drag happens.
		if(targetValue == 2){
			StartCoroutine(ShowHint(
				CellsContainer.transform.GetChild(0),
				CellsContainer.transform.GetChild(1)
			));
		}
	}

	public Transform handHint1;
	public Transform handHint2;
	private bool dragged = false;

	private IEnumerator ShowHint(Transform cell1, Transform cell2){
		while (!dragged) {
			handHint2.gameObject.SetActive(true);
			handHint2.position = cell1.position;
			yield return StartCoroutine(SceneUtils.MoveObject(handHint2, cell1, cell2, 0.7f, null));
			handHint2.gameObject.SetActive(false);
			handHint1.position = cell2.position;
			handHint1.gameObject.SetActive(true);
			yield return new WaitForSeconds(.5f);
			handHint1.gameObject.SetActive(false);
			yield return new WaitForSeconds(2.0f);
		}
	}

	/* Play sound Intro and then Active options challenge*/
	private IEnumerator PlayIntro(){
		audioSource.clip = introClip;
		audioSource.Play();
		ChallengeController.instance.ShowUICanvas();
		UIViewsController.instance.companionMsg.SetDobleLineSize(DataController.instance.GetTextActivities(audioSource.clip.name));
		UIViewsController.instance.companionMsg.ShowMessage(audioSource.clip.length + 1f, false);
		yield return new WaitForSeconds(audioSource.clip.length + 1.3f);

		// Shuffle all levels
		foreach (int[] level in levels){
			level.Shuffle();
		}
		// In all shuffle of levels don't initialize with 2 at the moment of change the challenge, in first time level will start with "2"
		for(int i = 0; i < levels[0].Length; i++){
			if(levels[0][i] == 2){
				int temp = levels[0][0];
				levels[0][0] = 2;
				levels[0][i] = temp;
				break;
			}
		}
		NewOption();
	}

}
