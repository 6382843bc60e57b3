/*
 * Fills one license row from an ItemLicenseInfo and styles it by license status. SetInfo stores
 * the data, sets the logo and title, and writes the localized code and expiry labels. It then
 * calls SetStatus, which picks one of three layouts that set the background color and toggle the
 * four status buttons. The stored info is reused later by TouchObtain to open the license URL, and
 * by the days-remaining text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemLicense : MonoBehaviour
{
    [Header("UI - Images")]
    public Image backgroundStatus;
    public Image logoItem;
    [Header("UI - Text")]
    public Text textTitle;
    public Text textCode;
    public Text textDateExpiration;
    public Text textDays;
    [Header("STATUS")]
    [Header("UI - Objects")]
    public GameObject buttonObtain;
    public GameObject buttonExpired, buttonActived, buttonToExpire; 
    [Header("UI - Colors")]
    public Color colorActived;
    public Color colorToExpired, colorExpired;
    
    private ItemLicenseInfo info;

    public void SetInfo(ItemLicenseInfo info)
    {
        // Stored before SetStatus runs, because SetDaysRemaining reads this.info rather than the
        // argument.
        this.info = info;
        logoItem.sprite = info.item;
        textTitle.text = info.name;
        textCode.text = DataController.instance.GetTextUI("ui_code_activation")+": "+info.code;
        textDateExpiration.text = DataController.instance.GetTextUI("ui_date_expiration")+": "+info.date;
        SetStatus(info.status);
    }

    // EVENT - START
    #region EVENT
    public void TouchObtain()
    {
        // Does nothing until SetInfo has run and the license carries a URL.
        if(info != null && info.url != null)
        {
            Application.OpenURL(info.url);
        }
    }
    #endregion
    // EVENT - END

    // STATUS - START
    #region STATUS
    public void SetStatus(STATUS_LICENSE s)
    {
        // A status without a case leaves the colors and buttons as an earlier call set them;
        // textDays is only rewritten for TO_EXPIRED.
        switch (s)
        {
            case STATUS_LICENSE.ACTIVED: SetActived();break;
            case STATUS_LICENSE.EXPIRED: SetExpired();break;
            case STATUS_LICENSE.TO_EXPIRED: SetToExpire();SetDaysRemaining();break;
        }
    }

    public void SetActived()
    {
        backgroundStatus.color = colorActived;
        buttonActived.SetActive(true);
        buttonObtain.SetActive(false);
        buttonExpired.SetActive(false);
        buttonToExpire.SetActive(false);
    }
    public void SetToExpire()
    {
        backgroundStatus.color = colorToExpired;
        buttonActived.SetActive(false);
        buttonObtain.SetActive(true);
        buttonExpired.SetActive(false);
        buttonToExpire.SetActive(true);
    }
    public void SetExpired()
    {
        backgroundStatus.color = colorExpired;
        buttonActived.SetActive(false);
        buttonObtain.SetActive(true);
        buttonExpired.SetActive(true);
        buttonToExpire.SetActive(false);
    }
    private void SetDaysRemaining()
    {
        string s = "";
        // Plural label for 0 and for more than 1, singular for 1 and below zero. For daysLeft 3
        // the text is the "ui_days_left" label, a line break, then "3 " and the "ui_days" label.
        if(info.daysLeft>1)s=DataController.instance.GetTextUI("ui_days");
        else if(info.daysLeft==0)s = DataController.instance.GetTextUI("ui_days");
        else s = DataController.instance.GetTextUI("ui_day");
        textDays.text = DataController.instance.GetTextUI("ui_days_left")+"\n"+info.daysLeft+" "+s;
    }
    #endregion
    // STATUS - END

}
/// <summary>
/// Plain data for one license row; status selects the layout and daysLeft is shown only for
/// TO_EXPIRED.
/// </summary>
public class ItemLicenseInfo
{
    public string name;
    public Sprite item;
    public string code;
    public string date;
	public string url;
	public STATUS_LICENSE status;
	public int daysLeft;
}
