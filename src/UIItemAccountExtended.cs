/*
 * Drives an account-menu row with a main and an extended text, an icon, and either a point
 * selector or a checkmark. Each frame Update hides both texts while the row's rect is not fully
 * visible and shows them again once it is, keeping the current state in hided. TouchButton plays
 * the menu's touch effect, then by typeItem toggles the checkmark, switches AR mode through the
 * point selector or opens an activation window. SetEnabledMode and SetDisabledMode recolor both
 * texts and the icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemAccountExtended : UIItemAccount
{
    public Text textExtended;

    public GameObject pointSelector;
    public GameObject checkmark;

    /// <summary>
    /// Picks the branch TouchButton takes; it is not shown in the Inspector.
    /// </summary>
    [HideInInspector] public TYPE_FUCTION_ACCOUT typeItem;

    /// <summary>
    /// needRefresh asks Update for one visibility flip this frame, hided is true while the texts
    /// are hidden, and firstTime lets the first fully visible frame activate texts that were never
    /// hidden.
    /// </summary>
    private bool needRefresh = false;
    private bool hided = false;
    private bool firstTime = true;

    RectTransform rect;

    [HideInInspector] public UIMenuAccountSection menuAccountSection;
    [HideInInspector] public APPTYPE appType;

    public Color greyColorNormal;
    public Color greyColorMode;

    void Update()
    {
        // The RectTransform is looked up on the first frame and cached for later frames.
        if(rect == null)
        {
            rect = GetComponent<RectTransform>();
        }

        if (rect.IsFullyVisibleFrom(null))
        {
            if(hided == true)
            {
                needRefresh = true;
            }
            else
            {
                if(firstTime == true)
                {
                    ShowText(true);
                    firstTime = false;
                }          
            }
        }
        else
        {
            if(hided == false)
            {
                needRefresh = true;
            }      
        }

        // Passing hided works because it names the current state: starting shown (false), a frame
        // out of view calls Hide(false), hiding the texts and setting hided true; the next fully
        // visible frame calls Hide(true), showing them and clearing it. At most one flip happens
        // per frame.
        if(needRefresh == true)
        {
            needRefresh = false;
            Hide(hided);
        }
    }

    /// <summary>
    /// h must be the current hided value, so ShowText(h) does the opposite of the current state and
    /// the flag is then inverted to match.
    /// </summary>
    private void Hide(bool h)
    {
        ShowText(h);
        hided = !hided;
    }

    /// <summary>
    /// Either text may be unassigned; a null one is skipped.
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

    public void TouchButton()
    {
        // menuAccount is read without a null check here, so it must be set before a touch. EMPTY,
        // SYNCHRO, LANGUAGE and any unlisted value only play this effect.
        menuAccount.PlayTouchEffect();

        switch (typeItem)
        {
            case TYPE_FUCTION_ACCOUT.EMPTY:
                break;
            case TYPE_FUCTION_ACCOUT.SYNCHRO:
                break;
            case TYPE_FUCTION_ACCOUT.LANGUAGE:
                break;
            case TYPE_FUCTION_ACCOUT.SWICTH_MODE_AR:
                // WELVELOR and CALBENIX switch mode only once their mode is enabled; otherwise they
                // open their code activation window. CX always switches. Other app types do
                // nothing.
                switch (appType)
                {
                    case APPTYPE.WELVELOR:
                        if(menuAccountSection.modePleIQEnabled == true)
                        {
                            PointSelectorTouch();
                        }
                        else
                        {
                            menuAccountSection.windowsCodeActivationPleIQ.SetActive(true);
                        }
                        break;
                    case APPTYPE.CX:
                        PointSelectorTouch();
                        break;
                    case APPTYPE.CALBENIX:
                        if(menuAccountSection.modeCalbenixEnabled == true)
                        {
                            PointSelectorTouch();
                        }
                        else
                        {
                            menuAccountSection.windowsCodeActivationCalbenix.SetActive(true);
                        }
                        break;
                }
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
    /// This and EnableCheckmark keep exactly one of the two controls active.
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
    /// There are no null checks here, unlike ShowText, so text, textExtended and icon must all be
    /// assigned.
    /// </summary>
    private void SetColor(Color c)
    {
        text.color = c;
        textExtended.color = c;
        icon.color = c;
    }

}
