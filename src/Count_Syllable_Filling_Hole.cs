/*
 * One paintable circle in the syllable round. While the pointer is held on it, Update stamps brush
 * copies under the pointer into a mask container and counts them. Once the count reaches a
 * device-dependent target, the circle turns solid and reports OptionGood to the challenge.
 * Painting is accepted only when the challenge's currentCircleToPaint equals this circle's
 * position; otherwise the press reports OptionBad and ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class Count_Syllable_Filling_Hole : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// One-based order in which this circle must be painted, set by Set.
    /// </summary>
    public int circlePosition;

    public Transform maskContainer;
    public Transform paintBrush;
    public Image background;
    public GameObject hint;

    Color32 fillCollor = new Color32(22, 204, 144, 255);

    bool drag = false;
    Vector3 lastPos;

    float brushSize;
    List<Vector2> paintedAreas = new List<Vector2>();
    int progressFill = 0;
    int totalToFill = 0;
    bool complete = false;
    float holeRatio;
    void Start()
    {
        hint.gameObject.SetActive(false);
    }

    void Update()
    {
        if (complete)
        {
            return;
        }
        if (drag)
        {
            // Completion is checked on the frame after the last stamp, while the press is still
            // held.
            if (progressFill >= totalToFill)
            {
                Complete();
            }
            else
            {
                // A press on a circle out of turn counts as one mistake; clearing drag stops
                // further reports for that press.
                if (Challenge_LIN_MAT_Count_Syllables_Filling_1.instance.currentCircleToPaint != circlePosition)
                {
                    Challenge_LIN_MAT_Count_Syllables_Filling_1.instance.OptionBad();
                    drag = false;
                }
                else
                {
                    // A pointer more than twice the cell size from the circle's position paints
                    // nothing.
                    if (Vector2.Distance(Input.mousePosition, transform.position) > (holeRatio * 2))
                    {
                        return;
                    }
                    // A new stamp is placed only after the pointer moves more than a quarter of
                    // the brush size: a 100 cell gives a brush of 25 and a step of 6.25, so
                    // holding still adds no progress.
                    if (Vector2.Distance(lastPos, Input.mousePosition) > (brushSize / 4))
                    {
                        lastPos = Input.mousePosition;
                        Challenge_LIN_MAT_Count_Syllables_Filling_1.instance.PlayePencilSound();
                        Transform newbrush = Instantiate(paintBrush, maskContainer);
                        RectTransform newbrushR = newbrush.GetComponent<RectTransform>();
                        newbrushR.sizeDelta = new Vector2(brushSize, brushSize);
                        newbrushR.localRotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
                        newbrush.transform.position = lastPos;

                        paintedAreas.Add(newbrush.transform.position);


                        progressFill++;
                    }

                }

            }

        }
    }

    /// <summary>
    /// ratio is the grid cell size and the brush is a quarter of it; the fill target is 43 stamps
    /// on tablets and 27 otherwise.
    /// </summary>
    public void Set(float ratio, int pos)
    {
        circlePosition = pos;
        holeRatio = ratio;
        brushSize = ratio / 4;
        if (WelveLorInfo.IsTablet())
        {
            totalToFill = 43;
        }
        else
        {
            totalToFill = 27;
        }

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (Challenge_LIN_MAT_Count_Syllables_Filling_1.instance.blockInteraction)
        {
            return;
        }
        if (complete)
        {
            return;
        }
        drag = true;
    }


    /// <summary>
    /// Ends painting and stops the pencil sound, unless input is blocked or the circle is complete.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (Challenge_LIN_MAT_Count_Syllables_Filling_1.instance.blockInteraction)
        {
            return;
        }
        if (complete)
        {
            return;
        }
        Challenge_LIN_MAT_Count_Syllables_Filling_1.instance.StopPencilSound();
        drag = false;
    }

    /// <summary>
    /// Turns the hint off and then on so it is re-enabled even when already active.
    /// </summary>
    public void ShowHint()
    {
        hint.gameObject.SetActive(false);
        hint.gameObject.SetActive(true);
    }

    bool IsPaintedArea(Vector3 attemptAreaToPaint)
    {
        foreach (Vector2 a in paintedAreas)
        {
            if (Vector2.Distance(a, attemptAreaToPaint) < (brushSize / 3))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Runs once, because complete makes Update and the pointer handlers return early from then on.
    /// It removes the stamps, shows the solid fill colour and reports to the challenge.
    /// </summary>
    void Complete()
    {
        complete = true;
        background.color = fillCollor;
        paintedAreas = new List<Vector2>();
        foreach (Transform child in maskContainer)
        {
            Destroy(child.gameObject);
        }
        Challenge_LIN_MAT_Count_Syllables_Filling_1.instance.OptionGood();
    }
}
