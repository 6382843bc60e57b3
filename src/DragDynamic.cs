/*
 * Implements a matching game. Each draggable gets a pair's left text and audio, and the target at
 * the same index gets the right side's card sprite. Pointer down starts a drag, Update moves it
 * with the mouse and highlights the DragTarget under it, and releasing over a target compares it
 * with the one paired to that draggable. Correct drops hide the draggable and fire onRightOption.
 * When no draggables remain, congratulations play and onFinish fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.ProceduralImage;

public class DragDynamic : ChallengeDynamic
{
    public GameObject[] draggables;
    public Image[] targets;

    public PairRelationBank[] banks;

    Dictionary<GameObject, GameObject> matchings = new Dictionary<GameObject, GameObject>();

    /// <summary>
    /// Guards against a second Init, which would add another PointerDown listener to every
    /// draggable.
    /// </summary>
    bool alreadyInit;

    PairData currentOption;
    MaskableGraphic currentDrag;
    Vector3 dragPos;
    GameObject correctAnswer;

    public Color[] colorPallete;

    /// <summary>
    /// Counts unmatched draggables; reaching 0 starts LevelEnd.
    /// </summary>
    int missingOptions;

    DragTarget currentSelection;
    public AudioSource soundRight;
    public AudioSource soundWrong;

    public override int GetTotalOptions()
    {
        return draggables.Length;
    }

    public override void Init()
    {
        if (alreadyInit)
        {
            return;
        }
        alreadyInit = true;
        // Mess runs on both arrays before pairing by index, so targets and colorPallete need at
        // least draggables.Length entries.
        draggables.Mess();
        targets.Mess();
        missingOptions = draggables.Length;

        colorPallete.Mess();
        for (int i = 0; i < draggables.Length; i++)
        {
            var options = banks;

            var p = options.GetOption();
            var src = draggables[i];
            var dst = targets[i];

            src.GetComponentInChildren<Text>().text = p.left.GetText();
            src.GetComponent<AudioSource>().clip = GetAudioClip(p.left.audioId);
           
            // The lambda captures this iteration's p, src and dst. It stores the start position so
            // the drop can restore it, and disables raycastTarget so Update's raycast sees what
            // lies under the draggable rather than the draggable itself.
            src.GetComponent<EventTrigger>().AddListener(EventTriggerType.PointerDown, (d) =>
            {
                currentOption = p;
                currentDrag = src.GetComponent<MaskableGraphic>();
                Debug.Log("pointer down");
                dragPos = currentDrag.transform.position;
                currentDrag.raycastTarget = false;

                // Update compares this to the hovered DragTarget's gameObject, so a target counts
                // as correct only if its Image and DragTarget share one object.
                correctAnswer = dst.gameObject;
                src.GetComponent<AudioSource>().Play();
            });

            if (src.GetComponent<ProceduralImage>())
            {
                var proc = src.GetComponent<ProceduralImage>();
                proc.color = colorPallete[i];
            }
            matchings[src] = dst.gameObject;

            dst.sprite = Experience.GetExperienceCardSprite(p.right.spriteId);
        }

        PlayInstruction(null);
    }

    IEnumerator LevelEnd()
    {
        yield return PlayCongrat();
        onFinish?.Invoke();
    }

    /// <summary>
    /// Runs work only while a drag is active.
    /// </summary>
    void Update()
    {
        if (currentDrag)
        {
            currentDrag.transform.position = Input.mousePosition;
         
            DragTarget newSelected = null;

            PointerEventData pData = new PointerEventData(EventSystem.current);
            pData.pointerId = -1;
            pData.position = Input.mousePosition;

            List<RaycastResult> rayCasts = new List<RaycastResult>();
            EventSystem.current.RaycastAll(pData, rayCasts);

            // The first raycast result that has a DragTarget becomes the hover target.
            foreach (RaycastResult result in rayCasts)
            {
                newSelected = result.gameObject.GetComponent<DragTarget>();
                if (newSelected)
                {
                    break;
                }
            }

            // Borders are toggled only when the hovered target changes, leaving at most one border
            // on.
            if (currentSelection != newSelected)
            {
                if (currentSelection)
                {
                    currentSelection.border.SetActive(false);
                }

                currentSelection = newSelected;

                if (currentSelection)
                {
                    currentSelection.border.SetActive(true);
                }
            }

            // On release the draggable always returns to its start and regains raycasts; a correct
            // one has already been deactivated, and a drop on no target changes nothing else.
            if (Input.GetMouseButtonUp(0))
            {
                if (currentSelection)
                {
                    currentSelection.border.SetActive(false);
                    if (currentSelection.gameObject == correctAnswer)
                    {
                        soundRight.Play();
                        currentDrag.gameObject.SetActive(false);
                        currentSelection.GetComponent<Image>().material = null;

                        onRightOption?.Invoke(new OptionData(currentOption.achievementCardId, currentOption.optionId));
                        missingOptions--;
                        if (missingOptions == 0)
                        {
                            StartCoroutine(LevelEnd());
                        }
                    }
                    else
                    {
                        onWrongOption?.Invoke(new OptionData(currentOption.achievementCardId, currentOption.optionId));
                        soundWrong.Play();
                    }
                }
                currentDrag.transform.position = dragPos;
                currentDrag.raycastTarget = true;
                currentDrag = null;
            }
        }
    }
}
