/*
 * Acts as a card in a snapping scroll list. At start it finds its left and right neighbours among
 * its parent's children, wrapping around at both ends. It also exposes sorting order, activate and
 * deactivate callbacks, and click-to-select. Init must supply the owning ScrollRectSnap and index
 * before any click, because OnPointerClick passes scrollItemIndex to that owner. Clicks are
 * ignored unless Challenge_LIN_VIS_1_Monster_Letters.instance.canClickCard is true.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollRectSnapItem : MonoBehaviour, IPointerClickHandler
{
    public Transform t;
    Canvas cv;
    public ScrollRectSnapItem leftSibling;
    public ScrollRectSnapItem rightSibling;
    int siblingIndex;

    [HideInInspector]
    public int scrollItemIndex;

    public Action onActivate;
    public Action onDeactivate;

    ScrollRectSnap scrollRectSnap;

    public void Init(ScrollRectSnap scrollRectSnap, int scrollItemIndex)
    {
        this.scrollRectSnap = scrollRectSnap;
        this.scrollItemIndex = scrollItemIndex;
    }

    void Start()
    {
        t = transform;

        // With 4 children, index 0 gets left 3 and right 1, and index 3 gets left 2 and right 0.
        // With a single child, both neighbours are itself.
        siblingIndex = t.GetSiblingIndex();
        int leftChildIndex = siblingIndex - 1;
        int rightChildIndex = siblingIndex + 1;
        if (leftChildIndex < 0)
        {
            leftChildIndex = t.parent.childCount - 1;
        }
        if (rightChildIndex >= t.parent.childCount)
        {
            rightChildIndex = 0;
        }
        // A neighbour without a ScrollRectSnapItem component gives null here.
        leftSibling = t.parent.GetChild(leftChildIndex).GetComponent<ScrollRectSnapItem>();
        rightSibling = t.parent.GetChild(rightChildIndex).GetComponent<ScrollRectSnapItem>();
    }

    public void SetSortingOrder(int sortingOrder)
    {
        // Looked up lazily on first call, so sorting can be set before Start has run.
        if (cv == null)
        {
            cv = GetComponent<Canvas>();
        }
        cv.sortingOrder = sortingOrder;
    }

    public void ActivatedCard()
    {
        if (onActivate != null)
        {
            onActivate();
        }
    }

    public void DeactivatedCard()
    {
        if (onDeactivate != null)
        {
            onDeactivate();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The challenge singleton must exist when a card is clicked.
        if (Challenge_LIN_VIS_1_Monster_Letters.instance.canClickCard)
        {
            Debug.Log("<challenge> - Clicked Card");
			scrollRectSnap.MoveToChildAtIndex(scrollItemIndex);
		}     
    }
}
