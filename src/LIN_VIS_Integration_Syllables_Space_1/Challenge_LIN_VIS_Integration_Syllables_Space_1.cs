/*
 * Runs a space game in which the player aims a camera-mounted gun at planets, each showing a 3D
 * syllable, to capture the syllable that is blank in a target planet's name at the bottom. Start
 * loads assets through two VFS instances, spawns the planets and the gun, shuffles the planet ids
 * into targets, then calls NewLevel. NewGame prepares targets[optionIndex]. While canShoot is
 * true, Update tracks the focused planet. The gun buttons start ShootGun, which either captures
 * the syllable and advances (to NewGame or EndGame) or plays the wrong feedback and re-enables
 * aiming.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.UI;
using LIN_VIS_Capture_Final_Syllable_1;

namespace LIN_VIS_Integration_Syllables_Space_1 {
	public class Challenge_LIN_VIS_Integration_Syllables_Space_1 : Challenge {
		[System.Serializable]
		public class Definition {
			public Dictionary<string, string> objectSyllables;
			public string[] objectsToUse;
		}

		const string acSlug = "UAC_FPNP";

		public float dragVelocity = 4;

		LIN_VIS_Capture_Final_Syllable_1.Gun gun;

		public AudioSource rightAudio;
		public AudioSource wrongAudio;
		public AudioSource bgAudio;

		public AudioSource audioSource;
		protected AudioClip i0_level_intro;
		protected AudioClip i_correct;
		protected AudioClip i_incorrect;

		/// <summary>
		/// Syllables for each planet id. Every planet's id must be a key here, because Start and
		/// NewGame index this table directly. The keys, shuffled, become the round's targets.
		/// </summary>
		Dictionary<string, string[]> planetSyllables = new Dictionary<string, string[]>() {
			{ "earth", new string[] { "TIE", "RRA" } },
			{ "mars", new string[] { "MAR", "TE" } },
			{ "mercury", new string[] { "MER", "CU", "RIO" } },
			{ "venus", new string[] { "VE", "NUS" } },
			{ "jupiter", new string[] { "JÚ", "PI", "TER" } },
			{ "saturn", new string[] { "SA", "TUR", "NO" } },
			{ "neptune", new string[] { "NEP", "TU", "NO" } },
			{ "uranus", new string[] {"U", "RA", "NO"}},
		};

		public Transform syllablesContainer;
		UnityEngine.UI.Text[] syllableTexts;
		public GameObject prefabWindowsWinFIL;

		protected VFS vfs, soundsVfs;
		protected bool canShoot = true;

		string targetPlanet = "earth";

		/// <summary>
		/// Lowercases, swaps the acute vowels, then uppercases, so "JÚ" becomes "JU" for clip
		/// lookup. NewGame uses this; Start looks clips up with the raw text.
		/// </summary>
		string RemoveAccents(string s) {
			return s.ToLower().Replace('á', 'a').Replace('é', 'e').Replace('í', 'i').Replace('ó', 'o').Replace('ú', 'u').ToUpper();
		}

		/// <summary>
		/// Fraction of the camera's vertical field of view used as the aiming cone half-angle. With
		/// 0.212 and a 60° field of view, anything within about 12.7° of the view direction is in
		/// focus.
		/// </summary>
		[Range(0f, 1f)]
		public float circle_angle = 0.212f;
		public float randomPull = 1;
		public float distance = 3;

		public GameObject planetsContainer;
		string[] targets = new string[] { "earth", "mars" };

		GameObject syllable2dPrefab;

		/// <summary>
		/// Both branches hide the challenge UI and show the level-completed screen. When
		/// needShowCanvasPrize is set, the prize window is also spawned two seconds after
		/// finishing.
		/// </summary>
		IEnumerator EndGame() {
			bgAudio.Stop();
			if (needShowCanvasPrize) {
				Debug.Log("<> END - FROM STAND");
				ChallengeController.instance.finishChallenge = true;
				ChallengeController.instance.HideUICanvas();
				ChallengeController.instance.HideProgressBar();
				UIViewsController.instance.companionMsg.HideMessageNow();
				SetCameraElements3DInLevelCompleted(1, GetComponent<Canvas>());
				yield return new WaitForSeconds(timeShowLevelCompleted);
				FinishLevelCompleted(GetComponent<Canvas>(), 1);
				yield return new WaitForSeconds(2f);
				Instantiate(prefabWindowsWinFIL);
			}
			else {
				Debug.Log("<> END - NORMAL");
				ChallengeController.instance.finishChallenge = true;
				ChallengeController.instance.HideUICanvas();
				ChallengeController.instance.HideProgressBar();
				UIViewsController.instance.companionMsg.HideMessageNow();
				SetCameraElements3DInLevelCompleted(1, GetComponent<Canvas>());
				yield return new WaitForSeconds(timeShowLevelCompleted);
				FinishLevelCompleted(GetComponent<Canvas>(), 1);
			}
		}

		public Camera cam;
		public Transform targetPoint;
		Planet[] planets;
		/// <summary>
		/// Ignores closeness: it returns the last planet whose syllable or body lies inside the
		/// aiming cone and whose id equals targetPlanet, or null. Angles are measured to positions
		/// as directions from the world origin, not from the camera.
		/// </summary>
		Planet objectInFocus() {
			Vector3 dir = cam.transform.TransformVector(new Vector3(0, 0, 1)); // normalized
			
			{ // Verify reflexion
				dir = dir.normalized;
				Planet result = null;
				foreach (var p in planets) { // Find closest right object
					var target = p.syllable.transform.position;
					var tp = target.normalized;
					var dp = Vector3.Dot(dir, tp);
					float angle = Mathf.Rad2Deg * Mathf.Acos(dp);
					if (angle < circle_angle * cam.fieldOfView && p.id == targetPlanet) {
						result = p;
					}
				}

				foreach (var p in planets) { // Find closest right object
					var target = p.transform.position;
					var tp = target.normalized;
					var dp = Vector3.Dot(dir, tp);
					float angle = Mathf.Rad2Deg * Mathf.Acos(dp);
					if (angle < circle_angle*cam.fieldOfView && p.id == targetPlanet) {
						result = p;
					}
				}
				return result;
			}
		}

		protected int levelIndex = 0;
		int optionIndex = 0;

		protected string challengeSlug = "LIN_VIS_Integration_Syllables_Space_1";

		protected string instructionName = "companion_LIN_VIS_Integration_Syllables_Space_1_intro";
		bool needShowCanvasPrize = false;
		/// <summary>
		/// canShoot is cleared first, which also stops Update's aiming. Only the wrong branch sets
		/// it back; after a correct capture it is restored by NewGame, and it stays false once
		/// EndGame starts.
		/// </summary>
		IEnumerator ShootGun() {
			canShoot = false;
			gun.buttonLeft.Press();
			gun.buttonRight.Press();

			var correct = true;
			yield return StartCoroutine(gun.Shot(correct));

			current = objectInFocus();
			// A hit needs the aim to cover the target planet and its syllable to be visible from
			// the camera. current is overwritten here, so on a miss it may be null.
			if (current != null && current.SyllableInView(cam.transform.position)) { // If it's wrong, the planets will have no effect
				ChallengeController.instance.SetOptionInCard(targetPlanet, true, acSlug);

				gun.target = current.syllable.transform; // For the shooting visual
				Syllable3D syll = current.syllable;

				var preWorkspaceParent = syll.transform.parent;
				var preWorkspacePos = syll.transform.localPosition;

				// Detaching while keeping the world position lets the syllable fly in world space
				// toward targetPoint.
				syll.transform.SetParent(null, true);
				while (true) {
					var diff = targetPoint.position - syll.transform.position;
					var len = diff.magnitude;
					// Each frame moves at most dragVelocity * deltaTime along the gap. With
					// dragVelocity 4 and 0.02 s frames, that is 0.08 units per frame until it is
					// within 0.01.
					if (len > 0.01f) {
						syll.transform.position += diff * (Mathf.Min(len, Time.deltaTime * dragVelocity) / len);
						yield return null;
					}
					else {
						break;
					}
				}
				gun.target = null;

				gun.StopShot();

				syll.transform.SetParent(targetPoint, true);
				rightAudio.Play();
				syll.gameObject.SetActive(false);

				// The blank slot's text was made fully transparent in NewGame; taking the
				// underline's colour makes the syllable appear.
				syllableTexts[current.syllableIndex].color = syllableTexts[current.syllableIndex].transform.Find("line").GetComponent<Image>().color; // To hide the line (keep the space)
				syllableTexts[current.syllableIndex].transform.Find("line").GetComponent<Image>().enabled = false;

				// Audio of the syllable
				syllableTexts[current.syllableIndex].GetComponent<AudioSource>().clip = current.syllableClip;
				ChallengeController.instance.leverBar.IncreaseLevelBar();

				// Touches each bottom syllable in order and waits for the length of the clip on
				// each InteractiveElement's audioSource, so the whole word plays before the check
				// mark appears.
				foreach(var t in syllableTexts) {
					var ie = t.GetComponent<InteractiveElement>();
					ie.OnTouch();
					yield return new WaitForSeconds(ie.audioSource.clip.length);
				}

				rightAudio.Play();

				canvasElements.ShowMark(current.transform, true);
				yield return new WaitForSeconds(rightAudio.clip.length);

				canvasElements.HideMark();

				audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation(false);
				audioSource.Play();

				yield return new WaitForSeconds(audioSource.clip.length + 1f);

				syllablesContainer.gameObject.SetActive(false);

				yield return new WaitForSeconds(1f);

				// Puts the captured syllable back under its planet at its old local position, so
				// NewGame can rebuild it.
				current.syllable.transform.SetParent(preWorkspaceParent, true);
				current.syllable.transform.localPosition = preWorkspacePos;
				current.syllable.gameObject.SetActive(true);
				syllablesContainer.gameObject.SetActive(true);

				// After the last target, levelIndex rises and EndGame runs, and aiming stays off.
				optionIndex++;
				if (optionIndex >= targets.Length) {
					levelIndex++;
					StartCoroutine(EndGame());
				}
				else {
					NewGame();
				}
			}
			else {
				if (correct) { // It's already oriented (keep the last two laser pulse animation going)
					gun.StopShot();
				}
				// The card records a failure only when the target planet was not in focus. Aiming
				// at the target while its syllable is hidden gives the wrong sound and the cross,
				// but leaves the card unchanged.
				if (!current) {
					ChallengeController.instance.SetOptionInCard(targetPlanet, false, acSlug);
				}
				wrongAudio.Play();
				if (current)
					canvasElements.ShowMark(current.transform, false);

				yield return new WaitForSeconds(wrongAudio.clip.length + 1f);

				canvasElements.HideMark();
				gun.StopShot();
				canShoot = true;
			}
			gun.buttonLeft.Unpress();
			gun.buttonRight.Unpress();
		}

		/// <summary>
		/// Shows the companion text looked up by the clip's name for one second longer than the
		/// clip. NewLevel starts this without waiting, so NewGame runs alongside it.
		/// </summary>
		IEnumerator PlayInstruction(AudioClip clip) {
			audioSource.clip = clip;
			UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(clip.name));
			UIViewsController.instance.companionMsg.ShowMessage(clip.length + 1, false);
			audioSource.Play();
			yield return new WaitForSeconds(clip.length);
		}

		public void OnButtonClick() {
			if (!canShoot) return;
			StartCoroutine(ShootGun());
		}

		public float thinkTime = 2;
		float thinkingTime;
		Planet current;
		/// <summary>
		/// Among planets whose syllable or body lies inside the aiming cone, returns the one with
		/// the highest cosine to the view direction, sharing bestScore across both loops. Because
		/// bestScore starts at 0, nothing 90° or more away can win; null means nothing is in focus.
		/// </summary>
		Planet findBubbleInFocus() {
			float bestScore = 0;
			Vector3 dir = cam.transform.TransformVector(new Vector3(0, 0, 1)); // normalized
			
			{ // Verify reflexion
				dir = dir.normalized;
				Planet result = null;
				foreach (var p in planets) { // Find closest right object
					var target = p.syllable.transform.position;
					var tp = target.normalized;
					var dp = Vector3.Dot(dir, tp);
					float angle = Mathf.Rad2Deg * Mathf.Acos(dp);
					if (angle < circle_angle * cam.fieldOfView && dp > bestScore) {
						result = p;
						bestScore = dp;
					}
				}
				foreach (var p in planets) { // Find closest right object
					var target = p.transform.position;
					var tp = target.normalized;
					var dp = Vector3.Dot(dir, tp);
					float angle = Mathf.Rad2Deg * Mathf.Acos(dp);
					if (angle < circle_angle*cam.fieldOfView && dp > bestScore) {
						result = p;
						bestScore = dp;
					}
				}
				return result;
			}
		}

		public LIN_VIS_Capture_Final_Syllable_1.CanvasElements canvasElements;

		#region Initialize
		protected virtual void NewLevel() {
			optionIndex = 0;

			ChallengeController.instance.ShowUICanvas();
			StartCoroutine(PlayInstruction(i0_level_intro));

			NewGame();
		}

		/// <summary>
		/// Picks a random syllable of the target name as the one to capture, gives every other
		/// planet a random syllable, and rebuilds the bottom row with the chosen slot blank.
		/// </summary>
		protected void NewGame() {
			// Tells which syllables must be matched
			var target = targets[optionIndex];
			targetPlanet = target;
			Planet targetPlanetObj = null;
			foreach (var p in planets) {
				if (p.id == target) {
					targetPlanetObj = p;
				}
			}

			var ss = planetSyllables[target];
			targetPlanetObj.syllableIndex = UnityEngine.Random.Range(0, ss.Length);
			var index = targetPlanetObj.syllableIndex;

			foreach (var p in planets) {
				var ss2 = planetSyllables[p.id];
				if (p.id == target) {
					p.syllable.BuildSyllable(ss[index]);
				}
				else {
					// Verify that the syllable is different
					p.syllableIndex = UnityEngine.Random.Range(0, ss2.Length);
					// A clash moves to the next syllable once. For example, with target saturn and
					// "NO" chosen, neptune drawing index 2 ("NO") moves to (2+1)%3 = 0, "NEP".
					if (ss2[p.syllableIndex] == ss[index]) {
						// Select the next one instead
						p.syllableIndex = (p.syllableIndex + 1)%ss2.Length;
					}
					p.syllable.BuildSyllable(ss2[p.syllableIndex]);
				}

				// For the target planet, ss2 is its own table and syllableIndex was set above, so
				// every planet ends up with the clip for the syllable it shows.
				p.syllableClip = soundsVfs.Get<AudioClip>(RemoveAccents(ss2[p.syllableIndex]), true);
			}

			// Creates the syllables in the bottom
			if (syllableTexts != null) {
				foreach (var t in syllableTexts) {
					Destroy(t.gameObject);
				}
			}

			syllableTexts = new UnityEngine.UI.Text[ss.Length];
			for(int i = 0; i < ss.Length; i++) {
				var o = Instantiate(syllable2dPrefab, syllablesContainer);
				var text = o.GetComponent<UnityEngine.UI.Text>();
				text.text = ss[i];
				// The blank slot keeps its text but at zero alpha, so its underline still shows,
				// and it has no clip until captured. The other slots hide the underline and get
				// their syllable's clip.
				if (i == index) {
					text.color = new Color(0, 0, 0, 0);
				}
				else {
					text.transform.Find("line").GetComponent<Image>().enabled = false;
					text.GetComponent<AudioSource>().clip = soundsVfs.Get<AudioClip>(RemoveAccents(ss[i]), true);
				}
				syllableTexts[i] = text;
			}

			canShoot = true;
		}
		#endregion

		/// <summary>
		/// The order matters. Locations are registered before any Get, planets are collected only
		/// after the Planets prefab is instantiated, and NewLevel comes last because NewGame needs
		/// planets, soundsVfs and syllable2dPrefab.
		/// </summary>
		protected virtual void Start() {
			Challenge.complexity = Challenge.TypeComplexity.Moderate;


			targets = planetSyllables.Keys.ToArray();
			MathUtils.Shuffle(targets);

			// When the static fromStandFIL flag is set, it is cleared and only the first three
			// shuffled targets are played, with the prize window at the end.
			if (Stand_FIL_2024_Button.fromStandFIL)
			{
				Stand_FIL_2024_Button.fromStandFIL = false;
				targets = targets.Take(3).ToArray();
				needShowCanvasPrize = true;
			}
			else
			{
				needShowCanvasPrize = false;
			}

			vfs = new VFS();
			soundsVfs = new VFS();
			// With an asset bundle manager present, locations are bundle-relative and include a
			// language-code folder; otherwise they point into the project's AssetBundle folder.
			if (ABManager.GetInstance() != null) {
				vfs.useAB = true;
				soundsVfs.useAB = true;

				vfs.AddLocation("/");
				vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");


				soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
				soundsVfs.AddLocation("/Sounds/");
				soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
				soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/Syllables/");
				soundsVfs.AddLocation("/Sounds/");

				soundsVfs.AddLocation("/Syllables/" + DataController.lang.ToString().ToUpper() + "/");

				vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
				vfs.AddLocation("/");

				soundsVfs.AddLocation("//Sounds/");
				soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
				soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
				soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
				soundsVfs.AddLocation("/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
			}
			else {

				// for sprite
				vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Capture_Final_Syllable_Common/");
				vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Capture_Final_Syllable_Common/" + DataController.lang.ToString().ToUpper() + "/");

				vfs.AddLocation("AssetBundle/Challenges/" + challengeSlug + "/");
				vfs.AddLocation("AssetBundle/Challenges/" + challengeSlug + "/" + DataController.lang.ToString().ToUpper() + "/");

				// for sounds
				soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Capture_Final_Syllable_Common/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
				soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Capture_Final_Syllable_Common/Sounds/");

				soundsVfs.AddLocation("AssetBundle/Challenges/" + challengeSlug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
				soundsVfs.AddLocation("AssetBundle/Challenges/" + challengeSlug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/Syllables/");
				soundsVfs.AddLocation("AssetBundle/Challenges/" + challengeSlug + "/Sounds/");

				soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Experiences/" + DataController.lang.ToString().ToUpper() + "/");
				soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Experiences2/" + DataController.lang.ToString().ToUpper() + "/");
				soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
			}

			i0_level_intro = soundsVfs.Get<AudioClip>(instructionName, true);

			i_correct = soundsVfs.Get<AudioClip>("companion_capture_syllabes_ok", true);
			i_incorrect = soundsVfs.Get<AudioClip>("companion_capture_syllabes_wrong", true);

			syllable2dPrefab = vfs.Get<GameObject>("Prefabs/Syllable2D", true);

			planetsContainer = Instantiate(vfs.Get<GameObject>("Prefabs/Planets", true));
			// Parenting to the camera makes the gun follow the view.
			var gunContainer = Instantiate(vfs.Get<GameObject>("Prefabs/GunContainer", true), cam.transform, false);
			gunContainer.transform.localPosition = new Vector3(0, 0, 0.017f);
			gun = gunContainer.GetComponent<LIN_VIS_Capture_Final_Syllable_1.Gun>();

			bgAudio.clip = soundsVfs.Get<AudioClip>("background_music", true);
			bgAudio.Play();

			gun.buttonLeft.onClick.AddListener(OnButtonClick);
			gun.buttonRight.onClick.AddListener(OnButtonClick);

			// Start the challenge
			ChallengeController.instance.challengeInitiated = true;
			ChallengeController.instance.PlayTimer();
			ChallengeController.instance.ShowUICanvas();
			// One level with one step per target; ShootGun increases the bar on each capture.
			ChallengeController.instance.leverBar.SetLevelInfo(new NorriRex.Level[] {
				new NorriRex.Level(1, targets.Length)
			}, 0, false);

			// Load the planets under the tower and build them with the syllables
			RenderSettings.skybox = vfs.Get<Material>("skybox/Skybox", true);

			planets = planetsContainer.GetComponentsInChildren<Planet>();
			// NewGame overwrites these syllables for the first target. This pass also gives each
			// Syllable3D the camera it must face.
			foreach (var p in planets) {
				var ss = planetSyllables[p.id];
				p.syllableIndex = UnityEngine.Random.Range(0, ss.Length);
				p.syllableClip = soundsVfs.Get<AudioClip>(ss[p.syllableIndex], true);
				p.syllable.BuildSyllable(ss[p.syllableIndex]);
				p.syllable.GetComponent<Syllable3D>().cam = cam.transform;
			}
			NewLevel();
		}

		/// <summary>
		/// Runs only while aiming is allowed. When the focused planet changes, it plays that
		/// planet's clip, restarts the timer and sets state 1, or 0 if nothing is in focus. After
		/// thinkTime seconds on the same planet, it sets 2 for the target and 3 otherwise; with
		/// thinkTime 2 that takes two seconds of steady aim.
		/// </summary>
		protected virtual void Update() {
			if (!canShoot) return;
			var bif = findBubbleInFocus();
			if (bif != current) {
				if (bif && bif.syllableClip != null){
					audioSource.clip = bif.syllableClip;
					audioSource.Play();
				}
				thinkingTime = thinkTime;
				current = bif;
				canvasElements.SetTargetState(current ? 1 : 0);
			}
			if (thinkingTime > 0 && current) {
				thinkingTime -= Time.deltaTime;
				if (thinkingTime <= 0) {
					if (current.id == targetPlanet) {
						// Check if it's solved or not.
						canvasElements.SetTargetState(/*RIGHT*/2);
					}
					else {
						canvasElements.SetTargetState(/*WRONG*/3);
					}
				}
			}
		}
	}
}
