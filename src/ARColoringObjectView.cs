/*
 * Shows one AR colouring object and its extras. Init runs once, on the first LoadObject: it builds
 * the VFS search locations, asset bundles by language in game and challenge folders in the editor,
 * caches the instruction clip and hooks the marker callback. LoadObject swaps the model under
 * drawingTarget, sets the target image and plays the instruction. StartTracking starts Vuforia and
 * the AR camera. PlayDidYouKnow relies on the objectId stored by LoadObject, and TakePictureCR
 * hides the canvas around a saved screenshot.
 */
using System.Collections;
using System.Collections.Generic;
using Vuforia;
using UnityEngine;
using UnityEngine.UI;

public class ARColoringObjectView : MonoBehaviour
{
	/// <summary>
	/// Picks the "did you know" clip suffix; with 3 the suffixes 0, 1 and 2 each play once before
	/// any repeats.
	/// </summary>
	private SequenceGenerator dynSeq = new SequenceGenerator(3);

	[Header("VUFORIA AR")]
	public VuforiaBehaviour vuforiaBehaviour;
	public GameObject lightsCamera;
	public string modelPrefix = "";

	public GameObject reminderTarget;

	public Animator animMaskTarget;

	public string challengeSlug;
	public DrawingTarget drawingTarget;
	public AudioSource audioTakePhoto;
	public AudioSource audioInstruction;

	public ARColoringMarkerBehaviour marker;

	public CanvasGroup canvasGroup;
	public Image imgObject;

	GameObject lastObject;

	VFS vfs;
	string objectId;
	AudioClip instructionClip;

	bool initialized;

	/// <summary>
	/// Assigned to marker.onDetected in Init; the scan reminder shows only while no marker is seen.
	/// </summary>
	void OnMarkerDetected(bool detected)
	{
		reminderTarget.SetActive(!detected);
	}

	public void LoadObject(string id)
	{
		// Init runs here rather than in Awake, so vfs exists before the first Get.
		if (!initialized) Init();

		objectId = id;

		// Destroys the previous model so only one instance ever sits under drawingTarget.
		if (lastObject != null) Destroy(lastObject);

		// For example, id "ship" with an empty modelPrefix loads "Models/ship" from the first VFS
		// location that has it.
		var prefab = vfs.Get<GameObject>("Models/" + modelPrefix + id);

		lastObject = Instantiate(prefab, drawingTarget.transform);

		drawingTarget.SetObject(lastObject);

		imgObject.sprite = vfs.Get<Sprite>("Images/TargetObjects/" + id + "_target_ar");

		audioInstruction.clip = instructionClip;
		audioInstruction.Play();

		UIViewsController.instance.TurnOnCanvasGroup(canvasGroup);
	}

	public void Close()
	{
	}

	public void StartTracking()
	{
		VuforiaRuntime.Instance.InitVuforia();
		WelveLorInfo.ActiveCamera(true, vuforiaBehaviour, lightsCamera);
	}

	void Init()
	{
		initialized = true;

		vfs = new VFS();

		// Without an ABManager instance, assets come from the AssetBundle folders in the project
		// instead of loaded bundles.
		if (ABManager.GetInstance() != null)
		{
			// in game
			vfs.useAB = true;
			vfs.AddLocation("/" + DataController.lang + "/");
			vfs.AddLocation("/");
		}
		else
		{
			// editor, bundleless mode
			vfs.AddLocation("AssetBundle/Challenges/" + challengeSlug + "/" + DataController.lang + "/");
			vfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang + "/");
			vfs.AddLocation("AssetBundle/Challenges/" + challengeSlug + "/");
		}

		instructionClip = vfs.Get<AudioClip>("Sounds/Instructions/companion_scan_magic_draw");

		marker.onDetected = OnMarkerDetected;
	}

	public void PlayDidYouKnow()
	{
		Debug.Log("<challenge> - PlayDidYouKnow()");
		var path = "Sounds/DidYouKnow/";
		// For example, objectId "ship" and Next() returning 2 gives
		// "Sounds/DidYouKnow/ship_didyouknow_2".
		var file = objectId + "_didyouknow_" + dynSeq.Next();

		var clip = vfs.Get<AudioClip>(path + file);

		// If no clip exists for this suffix, nothing is played or shown.
		if (clip != null)
		{
			audioInstruction.clip = clip;
			audioInstruction.Play();
			UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(clip.name));
			// Keeps the companion message up half a second longer than the audio.
			UIViewsController.instance.companionMsg.ShowMessage(clip.length + 0.5f);
		}
	}

	public void TouchTakeScreeshot()
	{
		StartCoroutine(TakePictureCR());
	}

	/// <summary>
	/// Hides the canvas and companion message and waits half a second so they are off screen before
	/// the capture, then restores the canvas half a second after saving.
	/// </summary>
	IEnumerator TakePictureCR()
	{
		UIViewsController.instance.TurnOffCanvasGroup(canvasGroup);
		UIViewsController.instance.companionMsg.HideMessageNow();
		yield return new WaitForSeconds(0.5f);
		audioTakePhoto.Play();

		ScreenshotManager.SaveScreenshot("welvelor_draw", "WelveLor", "png");

		yield return new WaitForSeconds(0.5f);
		UIViewsController.instance.TurnOnCanvasGroup(canvasGroup);
	}

	void Update()
	{

	}

	/// <summary>
	/// Hands out the values 0 to n-1 in the order left by MathUtils.Shuffle, and calls it again
	/// after all n have been returned.
	/// </summary>
	class SequenceGenerator
	{
		int[] seq;
		int idx = -1;

		public SequenceGenerator(int n)
		{
			seq = new int[n];

			for (int i = 0; i < n; i++) seq[i] = i;
		}

		public int Next()
		{
			// idx of -1 forces a shuffle on the first call; idx equal to the length means the
			// whole pass has been used.
			if (idx == seq.Length || idx == -1)
			{
				idx = 0;
				MathUtils.Shuffle(seq);
			}

			int v = seq[idx];

			idx++;

			return v;
		}
	}
}
