/*
 * Shows a menu title's text only while its rect is fully visible, flipping it at most once per
 * frame through hided: leaving view hides the text, returning shows it, and the first visible
 * frame activates it if it was never hidden.
 */
using UnityEngine;

public class UIItemAccountTitle : UIItemAccount
{
    private bool needRefresh = false;
    private bool hided = false;
    private bool firstTime = true;

    RectTransform rect;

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

        if(needRefresh == true)
        {
            needRefresh = false;
            Hide(hided);
        }
    }

    private void Hide(bool h)
    {
        ShowText(h);
        hided = !hided;
    }

    /// <summary>
    /// A null text is skipped, and the visibility tracking still runs.
    /// </summary>
    private void ShowText(bool h)
    {
        if (text != null)
        {
            text.gameObject.SetActive(h);
        }
    }
}
