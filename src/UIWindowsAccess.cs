using UnityEngine;
using UnityEngine.UI;

public class UIWindowsAccess : MonoBehaviour {

    [Header("UI")]
    public Text textTitle;
    public Text textDescription;

    /// <summary>
    /// Picks the title by window mode; in Menu mode a user type other than PARENT or SCHOOL
    /// leaves the title unchanged.
    /// </summary>
    public void SetTextLanguage()
    {
        if (WelveLorInfo.accessWindowsMode == ACCESS_WINDOWS_MODE.Menu)
        {
            if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
            {
                textTitle.text = DataController.instance.GetTextUI("tam_tq_1");
            }
            else if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL"))
            {
                textTitle.text = DataController.instance.GetTextUI("tam_tq_2");
            }
        }
        else if (WelveLorInfo.accessWindowsMode == ACCESS_WINDOWS_MODE.PlayMore)
        {
            textTitle.text = DataController.instance.GetTextUI("ui_play_more");
        }        
    }	
}
