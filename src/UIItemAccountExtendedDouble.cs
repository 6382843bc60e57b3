/*
 * Drives an account-menu row with two touch targets, a main and an extended text, an icon, and
 * either a point selector or a checkmark. Update hides the texts while the row's rect is not fully
 * visible and restores them once it is, keeping the current state in hided. TouchButtonLeft and
 * TouchButtonRight play the menu's touch effect and act by typeItem: for BREAK_TIME the left side
 * opens the timer window and the right side toggles the checkmark, while for CONTINUE_ACTIVITY
 * both sides toggle it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemAccountExtendedDouble : UIItemAccount
{
    public Text textExtended;

    public GameObject pointSelector;
    public GameObject checkmark;

    [HideInInspector] public TYPE_FUCTION_ACCOUT typeItem;

    private bool needRefresh = false;
    private bool hided = false;
    private bool firstTime = true;

    RectTransform rect;

    [HideInInspector] public UIMenuAccountSection menuAccountSection;
    [HideInInspector] public APPTYPE appType;

    public Color greyColorNormal;
    public Color greyColorMode;

    /// <summary>
    /// Starting shown, leaving full view calls Hide(false) and sets hided true; returning calls
    /// Hide(true) and clears it. firstTime activates the texts on a first visible frame that was
    /// never hidden.
    /// </summary>
    void Update()
    {
        if (rect == null)
        {
            rect = GetComponent<RectTransform>();
        }

        if (rect.IsFullyVisibleFrom(null))
        {
            if (hided == true)
            {
                needRefresh = true;
            }
            else
            {
                if (firstTime == true)
                {
                    ShowText(true);
                    firstTime = false;
                }
            }
        }
        else
        {
            if (hided == false)
            {
                needRefresh = true;
            }
        }

        if (needRefresh == true)
        {
            needRefresh = false;
            Hide(hided);
        }
    }

    /// <summary>
    /// h must be the current hided value, so the texts take the opposite state and the flag flips
    /// to match.
    /// </summary>
    private void Hide(bool h)
    {
        ShowText(h);
        hided = !hided;
    }

    /// <summary>
    /// A null text is skipped.
    /// </summary>
    private void ShowText(bool h)
    {
        if (textExtended != null)
        {
            textExtended.gameObject.SetActive(h);
        }
        if (text != null)
        {
            text.gameObject.SetActive(h);
        }
    }

    public void TouchButtonLeft()
    {
        // menuAccount is read without a null check; EMPTY and any unlisted value only play the
        // effect.
        menuAccount.PlayTouchEffect();

        switch (typeItem)
        {
            case TYPE_FUCTION_ACCOUT.EMPTY:
                break;
            case TYPE_FUCTION_ACCOUT.CONTINUE_ACTIVITY:
                checkmark.GetComponent<UICheckmarkEnabled>().TouchOption();
                break;
            case TYPE_FUCTION_ACCOUT.BREAK_TIME:
                UIViewsController.instance.ShowWindowsSetTimerToPlay();
                break;
        }
    }

    public void TouchButtonRight()
    {
        menuAccount.PlayTouchEffect();

        switch (typeItem)
        {
            case TYPE_FUCTION_ACCOUT.EMPTY:
                break;
            case TYPE_FUCTION_ACCOUT.CONTINUE_ACTIVITY:
                checkmark.GetComponent<UICheckmarkEnabled>().TouchOption();
                break;
            case TYPE_FUCTION_ACCOUT.BREAK_TIME:
                checkmark.GetComponent<UICheckmarkEnabled>().TouchOption();
                break;
        }
    }

    public void PointSelectorTouch()
    {
        pointSelector.GetComponent<UIPointSelectorModeAR>().TouchOption();

    }

    /// <summary>
    /// Keeps exactly one of pointSelector and checkmark active; EnableCheckmark does the reverse.
    /// </summary>
    public void EnablePointSelector()
    {
        pointSelector.SetActive(true);
        checkmark.SetActive(false);
    }

    public void EnableCheckmark()
    {
        pointSelector.SetActive(false);
        checkmark.SetActive(true);
    }

    public void SetDisabledMode()
    {
        SetColor(greyColorMode);
    }

    public void SetEnabledMode()
    {
        SetColor(greyColorNormal);
    }

    /// <summary>
    /// text, textExtended and icon must all be assigned, as none is null-checked here.
    /// </summary>
    private void SetColor(Color c)
    {
        text.color = c;
        textExtended.color = c;
        icon.color = c;
    }

}
