/*
 * An abstract matching activity in which the player drags a line from a handle on one side to a
 * handle on the other. Before calling Init, subclasses must set slug, matchings, optionsPerLevel
 * and instructionText. Init uses them to set up asset lookup, shuffle the ids and build the level
 * bar, and then starts a round. In each round, GenerateObjects (implemented by the subclass)
 * creates handles through AddHandle, and it may set exampleObject and exampleEnd for the hand
 * hint. StartDrag, EnterDrag and ExitDrag track the start and end handles, and Update stretches
 * the line. On release, EvaluateMatching records the result, plays feedback and moves to the next
 * round or finishes. The evaluating flag blocks all input until that coroutine ends.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
using NorriRex;

public abstract class RelationActivityChallengeBase : Challenge
{
    public UIHandMove2 handHint; 
    public RectTransform imagesLayout;
    public RectTransform lettersLayout;
    public AudioSource audioSource;
    public RectTransform line;
    public RectTransform start;
    public RectTransform end;
    /// <summary>
    /// Built fresh by Init; GetSound and the instruction clip depend on it, so they only work after
    /// Init.
    /// </summary>
    protected VFS vfs;
    public CircleHandle imagePrefab;
    public CircleHandle letterPrefab;
    AudioClip instructionClip0;
    public UnityAction callbackOnFinish;
    protected string slug;
    /// <summary>
    /// Its keys become imageIds in shuffled order.
    /// </summary>
    protected Dictionary<string, string> matchings;
    /// <summary>
    /// Pair counts per level-bar entry, indexed by currentLevel / levelDivider.
    /// </summary>
    protected int[] optionsPerLevel;
    protected string instructionText;
    protected string[] imageIds;
    /// <summary>
    /// NewGame sets this to the round's pair count and each correct link lowers it by one; at zero
    /// the round ends.
    /// </summary>
    protected int optionsLeft;
    CircleHandle startHandle;
    CircleHandle endHandle;
    protected Dictionary<string, string> soundOverride = new Dictionary<string, string>();
    /// <summary>
    /// Holds the spawned handles and the lines of completed links; NewGame destroys all of them.
    /// </summary>
    protected List<GameObject> addedObjects = new List<GameObject>();
    HashSet<string> usedExamples = new HashSet<string>();
    public RectTransform linePrefab;
    public bool playSoundOnDrag = true;
    bool evaluating = false;
    protected string acSlug;

    public AudioSource tryAgainAudio;
    public bool singleLevel;
    /// <summary>
    /// The number of rounds that share one optionsPerLevel entry. With 2, rounds 0 and 1 both use
    /// entry 0.
    /// </summary>
    public int levelDivider = 1;
    /// <summary>
    /// When true, card entries are keyed by the pair via BuildOptionId; otherwise they use only the
    /// start handle's optionId.
    /// </summary>
    protected bool saveMachRelation = true;
    protected int currentLevel;
    protected int currentOption;
    protected Transform exampleObject;
    protected Transform exampleEnd;
    public AudioSource wrongAudio;
    public AudioSource rightAudio;

    protected abstract void GenerateObjects(int numOptions);

    protected CircleHandle AddHandle(string optionId, bool right, string id, AudioClip audio, Texture2D image)
    {
        // Right-side handles come from letterPrefab under lettersLayout, and left-side handles
        // come from imagePrefab under imagesLayout.
        CircleHandle circle = right ? Instantiate(letterPrefab, lettersLayout) : Instantiate(imagePrefab, imagesLayout);
        circle.SetParameters(id, image, audio);
        addedObjects.Add(circle.gameObject);
        circle.onMouseDown = StartDrag;
        circle.onMouseEnter = EnterDrag;
        circle.onMouseExit = ExitDrag;
        // Assigned here because this SetParameters overload leaves optionId untouched.
        circle.optionId = optionId;
        circle.isLeft = !right;
        return circle;
    }

    protected CircleHandle AddHandle(string optionId, bool right, string id, AudioClip audio, string text)
    {
        CircleHandle circle = right ? Instantiate(letterPrefab, lettersLayout) : Instantiate(imagePrefab, imagesLayout);
        circle.SetParameters(id, text, audio);
        addedObjects.Add(circle.gameObject);
        circle.onMouseDown = StartDrag;
        circle.onMouseEnter = EnterDrag;
        circle.onMouseExit = ExitDrag;
        circle.optionId = optionId;
        circle.isLeft = !right;
        return circle;
    }

    protected AudioClip GetSound(string id) {
        // A listed id is replaced before loading. For example, if soundOverride["a"] is "b",
        // asking for "a" loads "b".
        return vfs.Get<AudioClip>(soundOverride.ContainsKey(id) ? soundOverride[id] : id, true);
    }

    protected void Init(bool new_game = true)
    {
        vfs = new VFS();

        if (tryAgainAudio == null)
        {
            tryAgainAudio = GameObject.Find ("tryAgainAudio")?.GetComponent<AudioSource> ();
        }

        // With an asset bundle manager present, lookups search the root and a folder named after
        // the uppercased language. Otherwise they search a list of folders built from slug and the
        // language.
        if (ABManager.GetInstance () != null)	{
			vfs.useAB = true; 
		    vfs.AddLocation ("/");
		    vfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/");
		} else {
			// Old way
			vfs.AddLocation("AssetBundle/Challenges/" + slug + "/");
        	vfs.AddLocation("AssetBundle/Challenges/" + slug + "/" + DataController.lang.ToString().ToUpper() + "/");
        	vfs.AddLocation("AssetBundle/Challenges/" + slug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
        	vfs.AddLocation("AssetBundle/Letters/Typo 2D/Filled/");
        	vfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
			vfs.AddLocation ("AssetBundle/Sounds Teacher/Letters/" + DataController.lang.ToString().ToUpper() + "/");
			vfs.AddLocation ("AssetBundle/Sounds Teacher/Shapes/" + DataController.lang.ToString().ToUpper() + "/");
			vfs.AddLocation ("AssetBundle/Objects Cards/");
			vfs.AddLocation ("AssetBundle/Power/Power Icons/");
		}


        // Loaded only after the locations are added, because Get searches them.
        instructionClip0 = vfs.Get<AudioClip> ("Sounds/Instructions/i0", true);
        
        imageIds = matchings.Keys.ToArray();
        MathUtils.Shuffle(imageIds);
 
        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        // The bar is set up before NewGame so that the first round starts on a configured bar.
        SetupLevelbar();
        
        // Passing false lets a subclass finish Init without starting a round yet.
        if (new_game) {
            NewGame();
        } 
    }

    protected virtual void SetupLevelbar()
    {
        // Each entry l at index i becomes Level(i, l*levelDivider), so {3,4} with a divider of 2
        // gives Level(0,6) and Level(1,8), starting at position 0.
        ChallengeController.instance.leverBar.SetLevelInfo(optionsPerLevel.MapArray((l,i)=> new Level(i,l*levelDivider)), 0);
    }

	void StartDrag (CircleHandle handle)
	{
        if (evaluating)
        {
            return;
        }

        // Handles that are already matched cannot start a new line.
        if (!handle.completed)
        {
            startHandle = handle;
            // A new line is made for every drag. It is destroyed on a wrong answer and kept in
            // addedObjects on a right one.
            line = Instantiate(linePrefab, transform);
            line.position = handle.transform.position;

            if (playSoundOnDrag)
            {
                handle.audioSource.Play();
            }

            startHandle.mark.gameObject.SetActive(true);
        }
	}

	void EnterDrag (CircleHandle handle)
	{
        if (evaluating)
        {
            return;
        }

        // A drag must be in progress, and the target must sit on the other side; hovering a handle
        // on the same side is ignored.
        if (startHandle != null && handle.isLeft != startHandle.isLeft)
        {
            endHandle = handle;

            if (playSoundOnDrag)
            {
                handle.audioSource.Play();
            }

            endHandle.mark.gameObject.SetActive(true);
        }

    }

    void ExitDrag(CircleHandle handle)
    {
        if (evaluating)
        {
            return;
        }
        // Only the current target is cleared. Its mark stays visible if it is already matched.
        if (handle == endHandle)
        {
            if (!handle.completed)
            {
                endHandle.mark.gameObject.SetActive(false);
            } 
            endHandle = null;
        }

    }

    protected virtual string BuildOptionId(string a, string b)
    {
        // Builds the key in a fixed order so that a pair gets one key whichever side the drag
        // started from; a shorter b, or a later-sorting b of the same length, goes first,
        // e.g. ("cat","b") gives "b_cat".
        return (b.Length < a.Length || (b.Length == a.Length && b.CompareTo(a) > 0)) ? b + "_" + a : a + "_" + b;
    }

	IEnumerator EvaluateMatching ()
	{ 
        evaluating = true;
        CircleHandle outCircle;
        // The answer counts as wrong if the pointer was released over nothing, over a matched
        // handle, or over a handle with a different id.
        if (endHandle == null || endHandle.completed || endHandle.id != startHandle.id)
		{
			wrongAudio.Play();
            if (endHandle != null && !endHandle.completed)
            {
                // Finds the correct partner, meaning the handle with the same id but a different
                // optionId, so the failure is recorded under the key of the pair that should have
                // been made. Releasing over empty space records nothing.
                outCircle = addedObjects.Find (o => o.GetComponent<CircleHandle>() && o.GetComponent<CircleHandle>().id == startHandle.id && o.GetComponent<CircleHandle>().optionId != startHandle.optionId).GetComponent<CircleHandle> ();
                if (saveMachRelation) {
                    ChallengeController.instance.SetOptionInCard(BuildOptionId(startHandle.optionId, outCircle.optionId), false, acSlug);
                } else {
                    ChallengeController.instance.SetOptionInCard(startHandle.optionId, false, acSlug);						
                }
            } 

            // Waits for the error sound plus 0.25 s before the optional try-again clip.
            yield return new WaitForSeconds(wrongAudio.clip.length + 0.25f);

            if (tryAgainAudio && tryAgainAudio.clip) {
            	tryAgainAudio.Play();
            	yield return new WaitForSeconds (tryAgainAudio.clip.length);
            }

            startHandle.mark.gameObject.SetActive(false);
            if (endHandle != null && !endHandle.completed)
            {
                endHandle.mark.gameObject.SetActive(false);
            }

            endHandle = startHandle = null;
			Destroy (line.gameObject);
            line = null;
		}
		else
		{
            // The end clip's length delays the congratulation so that it follows the handle sound
            // played on hover; it is zero when that sound is off.
            var len = endHandle.audioSource.clip != null ? endHandle.audioSource.clip.length : 0;

            if (!playSoundOnDrag)
            {
                len = 0;
            }

            if (saveMachRelation) {
                ChallengeController.instance.SetOptionInCard(BuildOptionId(startHandle.optionId, endHandle.optionId), true, acSlug);
            } else {
                ChallengeController.instance.SetOptionInCard(startHandle.optionId, true, acSlug);
            }
           
            // The line is kept so the next NewGame destroys it along with the handles.
            addedObjects.Add(line.gameObject);
            line = null;
			startHandle.completed = endHandle.completed = true;
            if (startHandle.checkMark != null) 
            {
                startHandle.checkMark.gameObject.SetActive(true);
            }
            if (endHandle.checkMark != null)
            {
                endHandle.checkMark.gameObject.SetActive(true);
            }
            endHandle = startHandle = null;
            --optionsLeft;
            ChallengeController.instance.leverBar.IncreaseLevelBar();

			
			rightAudio.Play();
			audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation(false);
			// The congratulation starts after the right-answer sound plus len.
			audioSource.PlayDelayed (rightAudio.clip.length + len);

   			yield return new WaitForSeconds(1);
			if (optionsLeft == 0)
			{
				var dur = rightAudio.clip.length + 0.25f;
				yield return new WaitForSeconds(dur);
                // Example with levelDivider 2 and three entries: at 1 the round repeats entry 0
                // through NewGame; at 2 the level animation plays and entry 1 starts; at 6, since
                // 6/2 is 3, the challenge finishes.
                ++currentLevel;
                UIViewsController.instance.companionMsg.HideMessageNow ();
                if (levelDivider != 1 && currentLevel % levelDivider != 0) {
                    NewGame ();
                } else {
                    if (currentLevel / levelDivider >= optionsPerLevel.Length) {
                        // Without a callback, the controller's finish sequence runs here; with
                        // one, the callback handles what comes next after the animation.
                        if (callbackOnFinish == null) {
                            ChallengeController.instance.finishChallenge = true;
                            ChallengeController.instance.HideUICanvas();
                            ChallengeController.instance.HideProgressBar();
                            UIViewsController.instance.companionMsg.HideMessageNow();

                            SetCameraElements3DInLevelCompleted(3, GetComponent<Canvas>());
                            yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);

                            FinishLevelCompleted(GetComponent<Canvas>(), 3);
                        } else {
                            // When this is a minigame, the external callback takes care of next steps
                            yield return StartCoroutine(LevelCompletedAnimation(GetComponent<Canvas>(), singleLevel ? 1 : currentLevel / levelDivider));
                            callbackOnFinish();
                        }
                    } else {
                        if (!singleLevel)
                            yield return StartCoroutine(LevelCompletedAnimation(GetComponent<Canvas>(), currentLevel / levelDivider));
                        NewGame();
                    }
                }
			}
        }
        // Reset only at the very end, so input stays blocked through every wait and level
        // transition.
        evaluating = false;
	}

    protected void NewGame ()
	{
        ChallengeController.instance.ShowUICanvas();
        UIViewsController.instance.companionMsg.ShowMessage(0f, false);

        // Reads the entry for the current round before any objects are rebuilt.
        var numOptions = optionsPerLevel[currentLevel / levelDivider];

        foreach (GameObject item in addedObjects)
        {
            Destroy(item.gameObject);
        }

        addedObjects.Clear();

        // Cleared so that GenerateObjects can supply new hint targets; ShowHandHint reads them
        // right after.
        exampleObject = null;
        exampleEnd = null;

        GenerateObjects(numOptions);

        StartCoroutine(ShowHandHint(exampleObject, exampleEnd));

        // Set after generation, so it matches the count passed to GenerateObjects.
        optionsLeft = numOptions;
    }

    IEnumerator ShowHandHint(Transform start, Transform end)
    {
        UIViewsController.instance.companionMsg.SetLinesByLeght(instructionText);
        UIViewsController.instance.companionMsg.ShowMessage(0f, false);
        audioSource.clip = instructionClip0;
        audioSource.Play();

        // Repeats twice: the hand moves unpressed to the start in 0.5 s, drags pressed to the end
        // in 1 s, then rests 0.5 s. The hand is hidden afterwards.
        for (int i = 0; i < 2; ++i)
        {
            yield return StartCoroutine(handHint.Move(false, handHint.hand.transform, start, 0.5f));
            yield return StartCoroutine(handHint.Move(true, start, end, 1));
            yield return StartCoroutine(handHint.Move(false, end, end, 0.5f));
        }

        handHint.gameObject.SetActive(false);
    }

    void Update()
	{
        if (evaluating)
        {
            return;
        }

        if (startHandle != null)
        {
            Vector3 pointerPosition = default(Vector3);
            var scale = transform.localScale.x;
           
            if (endHandle != null)
            {
                // While a target is held, the line snaps to its mark; otherwise it follows the
                // pointer projected onto this object's rectangle.
                CanvasUtils.UpdateLineTransform(line, startHandle.mark.transform.position, endHandle.mark.transform.position, scale);
            }
            else if (RectTransformUtility.ScreenPointToWorldPointInRectangle(GetComponent<RectTransform>(), Input.mousePosition, null, out pointerPosition))
            {
                CanvasUtils.UpdateLineTransform(line, startHandle.mark.transform.position, pointerPosition, scale);
            }


            // EvaluateMatching sets evaluating before its first yield, so later frames return
            // early and the release is evaluated once.
            if (Input.GetMouseButtonUp(0))
            {
                
                StartCoroutine(EvaluateMatching());
            }
        }
	}
}
