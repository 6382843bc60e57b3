/*
 * Turns the children of this object whose names do not start with an underscore into ToolButtons,
 * and keeps one of them selected. The selection is made either by code or by taking the button
 * nearest a pointer press. Selecting moves the "_highlight" child under the chosen button, sets
 * the old and new buttons' pressed state, and reports their names through onToolUnselect and
 * onToolSelect. The button that was current before is kept as prev.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class ToolBar : MonoBehaviour, IPointerDownHandler
{
    public float yOffset = 12;

    ToolButton[] buttons;

    ToolButton current;

    Canvas canvas;

    public ToolButton prev;

    Transform highl;

    [HideInInspector]
    public bool locked;

    public Action<string> onToolSelect;
    public Action<string> onToolUnselect;

    /// <summary>
    /// Guards Init so it runs once, whether it is called from Start or earlier by other code.
    /// </summary>
    bool started = false;

    void Start()
    {
        Init();
    }

    public void GoPrevTool()
    {
        if (prev != null)
        {
            // A previous tool named "stickers" is never restored by this method.
            if (prev.name == "stickers")
            {
                return;
            }

            SetTool(prev);
        }
    }

    public void SetTool(ToolButton b)
    {
        // Re-selecting the current button does nothing, so prev stays as it was and no callback
        // fires.
        if (b == current) return;

        prev = current;
        Vector3 pos = highl.position;
        pos.x = b.transform.position.x;
        highl.position = pos;

        if (current != null)
        {
            current.SetPressed(false);
            if (onToolUnselect != null)
                onToolUnselect(current.name);
        }

        current = b;
        b.SetPressed(true);
        if (onToolSelect != null)
            onToolSelect(b.gameObject.name);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (locked)
        {
            return;
        }

        Vector3 pos;
        // The press is projected onto the canvas plane. The nearest button is then found by
        // squared x and y distance, which gives the same winner without a square root.
        RectTransformUtility.ScreenPointToWorldPointInRectangle(canvas.GetComponent<RectTransform>(), eventData.position, null, out pos);
        float minDist = 1e16f;
        ToolButton closest = null;
        Vector2 p = pos;
        foreach (var t in buttons)
        {
            float d = (((Vector2)t.transform.position) - p).sqrMagnitude;
            if (d < minDist)
            {
                minDist = d;
                closest = t;
            }
        }
        SetTool(closest);
    }

    public void Init()
    {
        if (started) return;
        started = true;

        // Init needs a "_highlight" child and at least one other child. buttons[0] becomes the
        // first tool, and since nothing is current yet, only onToolSelect fires.
        highl = transform.Find("_highlight");
        canvas = GetComponentInParent<Canvas>();
        int count = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name[0] != '_')
            {
                count++;
            }
        }

        buttons = new ToolButton[count];

        count = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name[0] != '_')
            {
                buttons[count] = transform.GetChild(i).gameObject.AddComponent<ToolButton>();
                // This is set before the button's Start runs, so it applies from the first frame.
                buttons[count].yOffset = yOffset;
                count++;
            }
        }

        SetTool(buttons[0]);
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name == "stickers")
            {
                // "stickers" is moved to the end of the sibling order only after the buttons array
                // is filled, so the array order is unaffected.
                transform.GetChild(i).SetAsLastSibling();
            }
        }
    }
}
/// <summary>
/// Slides its object up by yOffset while pressed and back to its starting local height otherwise.
/// </summary>
public class ToolButton : MonoBehaviour
{
    public float yOffset = 10;
    float startY;

    GameObject highlight;

    bool pressed;

    public void SetPressed(bool p)
    {
        Debug.Log(" - press!");
        pressed = p;
    }

    void Start()
    {
        startY = transform.localPosition.y;
    }

    void Update()
    {
        // Each frame covers a fraction of the remaining gap set by Time.deltaTime * 2, so the
        // button eases toward its target.
        transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Lerp(transform.localPosition.y, startY + (pressed ? yOffset : 0), Time.deltaTime * 2), transform.localPosition.z);
    }
}
