/*
 * Keeps a horizontal ScrollRect centred on whichever child lies closest to the screen's horizontal
 * middle. Each frame, Update measures every child's signed and absolute x offset from that middle
 * and picks the nearest child as the selection. It activates that child and deactivates the rest,
 * enlarges it and its two neighbours by closeness, and, when no drag is in progress, eases the
 * content toward it. The drag callbacks toggle the flag that pauses the easing. MoveToChildAtIndex
 * makes the easing target the clicked child until that child becomes the nearest one.
 */
#region ========== Unity ===========

using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;

#endregion ========== Unity ===========

/// <summary>
///		A UI component that snaps onto items that are the closest to the center, while scrollable.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class ScrollRectSnap : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{

    #region === public variable ===

    public RectTransform canvas;

    [HideInInspector]
    public ScrollRect scrollRect;

    public Transform[] childObjs;

    public AudioClip changeSelectionClip;

    /// <summary>
    /// Invoked with the clicked child's item component each time MoveToChildAtIndex runs.
    /// </summary>
    public Action<ScrollRectSnapItem> selectionClicked;

    /// <summary>
    /// Scale reached by an item sitting exactly at the centre; a value of 1 gives no enlargement.
    /// </summary>
    [Range(1f, 2f)]
    public float itemMaxScale;
    #endregion

    #region === private variable ===
    /// <summary>
    /// Signed offsets from centerPos: positive means the item is right of centre.
    /// </summary>
    private float[] childrenDistances;
    private ScrollRectSnapItem[] childObjScrollSnapItem;
    /// <summary>
    /// Half the screen width in pixels, compared against each child's world x position.
    /// </summary>
    private int centerPos;
    private bool dragging;
    private float minDistance;
    private Transform minItemTransform;
    private Vector2 contentAnchoredPos;
    private int itemWidth;

    private AudioSource audioSrc;

    /// <summary>
    /// Absolute offsets, kept as a List so Min and IndexOf can find the nearest child.
    /// </summary>
    private List<float> childrenDistancesAbs = new List<float>();
    /// <summary>
    /// Starts at -1 so the first Update always counts as a selection change.
    /// </summary>
    private int itemSelectedIndex = -1;

    #endregion

    #region ==========

    private Vector2 positionToNear;

    #endregion

    #region === private variable ===

    private bool moveToClickedItem;
    private int clickSelectedIndex;

    /// <summary>
    /// Lets PlaySelectionSound skip the very first selection.
    /// </summary>
    private int selectionSoundTimesPlayed = 0;
    #endregion

    #region === unity function ===
    private void Awake()
    {
        scrollRect = this.GetComponent<ScrollRect>();
    }

    // Use this for initialization
    void Start()
    {
        // Integer division, so a 1081-pixel-wide screen gives 540.
        centerPos = Screen.width / 2;


        childObjs = new Transform[scrollRect.content.childCount];
        childObjScrollSnapItem = new ScrollRectSnapItem[childObjs.Length];
        childrenDistances = new float[childObjs.Length];

        for (int i = 0; i < scrollRect.content.childCount; i++)
        {
            childObjs[i] = scrollRect.content.GetChild(i).transform;
            childObjScrollSnapItem[i] = childObjs[i].GetComponent<ScrollRectSnapItem>();
            // Each child is expected to carry a ScrollRectSnapItem; it receives this component and
            // its index.
            childObjScrollSnapItem[i].Init(this, i);

            // Sizes the list to the child count so Update can assign by index.
            childrenDistancesAbs.Add(0);
        }

        contentAnchoredPos = scrollRect.content.anchoredPosition;

        itemWidth = (int)scrollRect.content.GetChild(0).GetComponent<RectTransform>().rect.width;

        changeSelectionClip = Challenge_LIN_VIS_1_Monster_Letters.instance.soundsVfs.Get<AudioClip>("sounds/fx/water_drop", true);

        // An AudioSource is expected on the same GameObject.
        audioSrc = this.GetComponent<AudioSource>();
        audioSrc.clip = changeSelectionClip;
    }
    #endregion

    #region === unity function ===

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < childObjs.Length; i++)
        {
            childrenDistancesAbs[i] = Mathf.Abs(childObjs[i].position.x - centerPos);
            childrenDistances[i] = childObjs[i].position.x - centerPos;

            // Every child is reset to scale 1 here; SetItemsScaleAndOrders then re-enlarges only
            // the selected child and its neighbours.
            childObjs[i].localScale = Vector2.one;
        }

        minDistance = childrenDistancesAbs.Min(); // because childrenDistances contains negative values as well, so min is necessary
        // On a tie, IndexOf returns the lowest index.
        var indexMinD = childrenDistancesAbs.IndexOf(minDistance);

        //It will trigger only once every time the selected item is changed
        if (!indexMinD.Equals(itemSelectedIndex))
        {
            itemSelectedIndex = indexMinD;

            SetActionsOnSelectionChange();

            // No sound when the change comes from moving to a clicked item.
            if (!moveToClickedItem)
            {
                PlaySelectionSound();
            }
        }

        if (moveToClickedItem)
        {
            // Reapplied each frame during a click move, until the clicked child becomes the
            // nearest.
            SetActionsOnSelectionChange();

            if (clickSelectedIndex.Equals(itemSelectedIndex))
            {
                moveToClickedItem = false;
            }
        }

        minItemTransform = childObjs[itemSelectedIndex];

        SetItemsScaleAndOrders();

        if (!dragging)
        {
            LerpToItem();
        }
    }
    #endregion

    // For the OnBeginDrag and OnEndDrag function to work it needs to be inherited by IBeginDragHandler and IEndDragHandler respectively
    #region === event system function ===
    public void OnBeginDrag(PointerEventData eventData)
    {
        dragging = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        dragging = false;
    }
    #endregion

    #region === private function ===
    private void LerpToItem()
    {
        // Targets the clicked child rather than the nearest one; the next Update recomputes the
        // nearest anyway.
        if (moveToClickedItem && !itemSelectedIndex.Equals(clickSelectedIndex))
        {
            itemSelectedIndex = clickSelectedIndex;
        }

        if (childrenDistancesAbs[itemSelectedIndex] > 0)
        {
            positionToNear = scrollRect.content.anchoredPosition;

            // A child right of centre moves the content left. For example, an offset of 200 with
            // deltaTime 0.02 gives t = 0.05, so the content moves 10 units this frame, approaching
            // the target gradually.
            if (childrenDistances[itemSelectedIndex] > 0)
            {
                positionToNear.x = Mathf.Lerp(positionToNear.x, positionToNear.x - childrenDistancesAbs[itemSelectedIndex], Time.deltaTime * 2.5f);
            }
            else
            {
                positionToNear.x = Mathf.Lerp(positionToNear.x, positionToNear.x + childrenDistancesAbs[itemSelectedIndex], Time.deltaTime * 2.5f);
            }
            scrollRect.content.anchoredPosition = positionToNear;
        }
    }

    private void SetItemsScaleAndOrders()
    {
        // Any exception here is logged, and the remaining scale and order steps are skipped for
        // that frame.
        try
        {
            // With itemMaxScale 1.5, centerPos 540 and an offset of 270, the scale is 1 + 0.5 ×
            // 0.5 = 1.25. Offsets of centerPos or more give 1.
            minItemTransform.localScale = Vector2.one + Vector2.one * (itemMaxScale - 1) * Mathf.Clamp01(1 - childrenDistancesAbs[itemSelectedIndex] / (centerPos));

            childObjScrollSnapItem[itemSelectedIndex].SetSortingOrder(3);

            childObjScrollSnapItem[itemSelectedIndex].leftSibling.SetSortingOrder(2);
            // The neighbour's offset is read by wrapped index, so the first item's left neighbour
            // is the last one.
            childObjScrollSnapItem[itemSelectedIndex].leftSibling.t.localScale = Vector2.one + Vector2.one * (itemMaxScale - 1) * Mathf.Clamp01(1 - childrenDistancesAbs[GetLeftSiblingIndex()] / (centerPos));

            childObjScrollSnapItem[itemSelectedIndex].rightSibling.SetSortingOrder(2);
            childObjScrollSnapItem[itemSelectedIndex].rightSibling.t.localScale = Vector2.one + Vector2.one * (itemMaxScale - 1) * Mathf.Clamp01(1 - childrenDistancesAbs[GetRightSiblingIndex()] / (centerPos));


            // Items two steps away get the lowest order, 1, below the neighbours (2) and the
            // selection (3).
            childObjScrollSnapItem[itemSelectedIndex].leftSibling.leftSibling.SetSortingOrder(1);
            childObjScrollSnapItem[itemSelectedIndex].rightSibling.rightSibling.SetSortingOrder(1);

        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// Wraps around: for selection 0, this returns the last index.
    /// </summary>
    private int GetLeftSiblingIndex()
    {
        var leftSiblingIndex = itemSelectedIndex - 1;

        if (leftSiblingIndex < 0)
        {
            leftSiblingIndex = childObjs.Length - 1;
        }

        return leftSiblingIndex;
    }

    /// <summary>
    /// Wraps around: for the last index, this returns 0.
    /// </summary>
    private int GetRightSiblingIndex()
    {
        var rightSiblingIndex = itemSelectedIndex + 1;

        if (rightSiblingIndex >= childObjs.Length)
        {
            rightSiblingIndex = 0;
        }

        return rightSiblingIndex;
    }


    private void SetActionsOnSelectionChange()
    {
        childObjScrollSnapItem[itemSelectedIndex].ActivatedCard();

        // Loop to deactivate all not selected items
        for (int i = 0; i < childObjScrollSnapItem.Length; i++)
        {
            if (i == itemSelectedIndex)
            {
                childObjScrollSnapItem[i].ActivatedCard();
            }
            else
            {
                childObjScrollSnapItem[i].DeactivatedCard();
            }
        }
    }
    #endregion

    #region === public function ===
    public void MoveToChildAtIndex(int childIndex)
    {
        clickSelectedIndex = childIndex;
        moveToClickedItem = true;

        // Callers are notified immediately, before the content has moved.
        selectionClicked.Invoke(childObjScrollSnapItem[childIndex]);
    }

    // choose next item
    public void SelectNextItem()
    {
        // Right of the current selection, wrapping from the last item to the first.
        int nextIndex = GetRightSiblingIndex();
        MoveToChildAtIndex(nextIndex);
    }

    public ScrollRectSnapItem GetSelectedItem()
    {
        return childObjScrollSnapItem[itemSelectedIndex];
    }

    public void DisableScrolling()
    {
        scrollRect.enabled = false;
        // Disabling this component also stops Update, so selection and snapping pause.
        this.enabled = false;
    }

    public void EnableScrolling()
    {
        scrollRect.enabled = true;
        this.enabled = true;
    }

    private void PlaySelectionSound()
    {
        // The post-increment means the first call sees 0 and stays silent; later calls play.
        if (selectionSoundTimesPlayed++ > 0)
        {
            audioSrc.Play();
        }
    }
    #endregion
}
