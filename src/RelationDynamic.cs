/*
 * Drives a matching game in which the player drags a line from a handle on one side to a handle on
 * the other. NewGame places the given handles in the left and right layouts and wires their
 * pointer callbacks. StartDrag, EnterDrag and ExitDrag track startHandle and endHandle, and Update
 * draws the line until the mouse button is released. EvaluateMatching then keeps the line for a
 * correct pair or removes it for a wrong one, and calls onFinish when every left handle is
 * matched. The evaluating flag freezes all input while feedback plays.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public abstract class RelationDynamic : ChallengeDynamic
{
    public GameObjectLink hprefab;

    public AudioSource wrongAudio, rightAudio;
    RectTransform line;

    /// <summary>
    /// Holds placed handles and kept lines so that Cleanup destroys them all.
    /// </summary>
    List<GameObject> addedObjects = new List<GameObject>();

    public RectTransform leftLayout, rightLayout;
    CircleHandle[] leftElements, rightElements;
    public CircleHandle leftPrefab, rightPrefab;

    int optionsLeft;
    public int optionCount;

    public bool playSoundOnDrag = true;

    Canvas canvas;
    public Text[] alltexts;

    protected CircleHandle startHandle, endHandle;

    BestFitNormalizer normalizer = new BestFitNormalizer();

    public RectTransform linePrefab;

    CircleHandle lastSoundHandle;

    bool evaluating;

    public override void Cleanup()
    {
        foreach (var obj in addedObjects)
            Destroy(obj);

        addedObjects.Clear();
    }

    public override int GetTotalOptions()
    {
        return optionCount;
    }

    /// <summary>
    /// Collects every child Text one frame after NewGame and runs the normalizer one frame later.
    /// </summary>
    IEnumerator FixTexts()
    {
        yield return null;
        alltexts = GetComponentsInChildren<Text>();
        foreach (var t in alltexts)
            normalizer.AddText(t);

        yield return null;
        normalizer.Update();
    }

    public void NewGame(CircleHandle[] leftElements, CircleHandle[] rightElements)
    {
        canvas = GetComponentInParent<Canvas>();
        PlayInstruction();
        leftElements.Mess();
        rightElements.Mess();

        // Each handle on either side uses the same three callbacks; which side it is on is read
        // from isLeft.
        foreach (var o in leftElements.Concat(rightElements))
        {
            o.onMouseDown = StartDrag;
            o.onMouseEnter = EnterDrag;
            o.onMouseExit = ExitDrag;
        }

        this.leftElements = leftElements;
        this.rightElements = rightElements;
        foreach (var l in leftElements)
        {
            // Passing false places the handles by their layout-local values instead of keeping
            // their spawn positions.
            l.transform.SetParent(leftLayout, false);
            l.isLeft = true;
            addedObjects.Add(l.gameObject);
        }
        foreach (var r in rightElements)
        {
            r.transform.SetParent(rightLayout, false);
            r.isLeft = false;
            addedObjects.Add(r.gameObject);
        }


        // Each left handle needs one correct line, so the left count is the number of matches to
        // make.
        optionsLeft = leftElements.Length;
        
        StartCoroutine(FixTexts());
    }

    void StartDrag(CircleHandle handle)
    {
        if (evaluating)
            return;
        // Completed handles cannot start a new line.
        if (!handle.completed)
        {
            startHandle = handle;
            lastSoundHandle = handle;
            line = Instantiate(linePrefab, transform);
            line.position = handle.transform.position;

            if (playSoundOnDrag)
                handle.audioSource.Play();

            startHandle.mark.gameObject.SetActive(true);
        }
    }

    void EnterDrag(CircleHandle handle)
    {
        if (evaluating)
            return;

        // Only a handle on the side opposite the start handle can become the end target.
        if (startHandle != null && handle.isLeft != startHandle.isLeft)
        {
            // Stops the previous handle's sound when the pointer moves to a different handle, so
            // clips do not overlap.
            if (lastSoundHandle != null && lastSoundHandle != handle && playSoundOnDrag)
            {
                lastSoundHandle.audioSource.Stop();
                lastSoundHandle = handle;
            }
            endHandle = handle;

            if (playSoundOnDrag)
                handle.audioSource.Play();
            endHandle.mark.gameObject.SetActive(true);
        }
    }

    void ExitDrag(CircleHandle handle)
    {
        if (evaluating)
            return;
        // Leaving the current target clears it, but a completed handle keeps its mark.
        if (handle == endHandle)
        {
            if (!handle.completed)
                endHandle.mark.gameObject.SetActive(false);
            endHandle = null;
        }
    }

    void Update()
    {
        if (evaluating)
            return;

        if (startHandle != null)
        {

            Vector3 mouseP;
            // The canvas x scale is passed to UpdateLineTransform along with both end positions.
            float scale = canvas.transform.localScale.x;
            // The line snaps to the target's mark when one is hovered; otherwise it follows the
            // mouse position projected into this RectTransform.
            if (endHandle != null)
            {
                CanvasUtils.UpdateLineTransform(line, startHandle.mark.transform.position, endHandle.mark.transform.position, scale);
            }
            else if (RectTransformUtility.ScreenPointToWorldPointInRectangle(GetComponent<RectTransform>(), Input.mousePosition, null, out mouseP))
            {
                CanvasUtils.UpdateLineTransform(line, startHandle.mark.transform.position, mouseP, scale);
            }

            // EvaluateMatching sets evaluating before its first yield, so Update returns early on
            // later frames and the release is handled once.
            if (Input.GetMouseButtonUp(0))
            {
                StartCoroutine(EvaluateMatching());
            }
        }
    }

    protected virtual IEnumerator RightOptionAnim(string optionId)
    {
        // The end handle's clip length is added to the wait only when sounds play on drag and the
        // handle has a clip.
        var soundL = endHandle.audioSource.clip != null ? endHandle.audioSource.clip.length : 0;
        if (!playSoundOnDrag)
            soundL = 0;
        rightAudio.Play();
        yield return new WaitForSeconds(rightAudio.clip.length + soundL);
        audioSource.Play();
        yield return new WaitForSeconds(audioSource.clip.length);
    }

    IEnumerator EvaluateMatching()
    {
        evaluating = true;
        // The drop is wrong when there is no target, the target is already matched or the two ids
        // differ.
        if (endHandle == null || endHandle.completed || endHandle.id != startHandle.id)
        {
            wrongAudio.Play();
            // A wrong option is reported only for a real unmatched target; releasing over empty
            // space just plays the feedback.
            if (endHandle != null && !endHandle.completed)
                onWrongOption?.Invoke(new OptionData(startHandle.ac, startHandle.optionId));
            yield return new WaitForSeconds(wrongAudio.clip.length + 0.25f);
            audioSource.clip = ChallengeController.instance.GetAudioClipTryAgain();
            audioSource.Play();
            yield return new WaitForSeconds(audioSource.clip.length);

            startHandle.mark.gameObject.SetActive(false);
            // A completed target keeps its mark, because it belongs to an earlier correct line.
            if (endHandle != null && !endHandle.completed)
                endHandle.mark.gameObject.SetActive(false);

            startHandle = endHandle = null;

            Destroy(line.gameObject);
            line = null;
        }
        else
        {
            onRightOption?.Invoke(new OptionData(startHandle.ac, startHandle.optionId));

            // A correct line stays on screen and is added to addedObjects so that Cleanup removes
            // it.
            addedObjects.Add(line.gameObject);
            line = null;
            startHandle.completed = endHandle.completed = true;

            if (startHandle.checkMark != null)
                startHandle.checkMark.gameObject.SetActive(true);
            if (endHandle.checkMark != null)
                endHandle.checkMark.gameObject.SetActive(true);

            optionsLeft--;

            // The congratulation clip is loaded here and played by RightOptionAnim after the right
            // sound.
            audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation(false);

            yield return StartCoroutine(RightOptionAnim(startHandle.optionId));
            // Handles are cleared only after the animation, because RightOptionAnim and its
            // overrides read startHandle and endHandle.
            startHandle = endHandle = null;
            if (optionsLeft == 0)
                onFinish?.Invoke();
        }

        evaluating = false;
    }
}
