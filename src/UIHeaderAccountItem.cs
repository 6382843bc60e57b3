/*
 * Fills the account header from DataController according to the app's user type. PARENT shows the
 * parent's name and email. SCHOOL shows the unique account's name, email, full name and localized
 * role, and starts a logo download. It falls back to the default logo when the URL is missing or
 * the download reports failure. Any other user type leaves the header unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHeaderAccountItem : MonoBehaviour
{
	public Image logo;

	public Text textName;

	public Text textEmail;

	public Sprite imgSchool;

	public Sprite imgParent;


	[Header("SCHOOL")]
	public Image logoSchool;

	public Text textNameUserSchool;

	public Text textRoleUserSchool;

	public UIImageDownload uIImageLogo;

	public void SetInfoAccount()
	{
		if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
		{
			if (DataController.instance.parent != null)
			{
				textName.text = DataController.instance.parent.name;
				textEmail.text = DataController.instance.parent.email;
				textEmail.gameObject.SetActive(value: true);
			}
			else
			{
				Debug.LogError("<account> - Null Data Parent");
			}
		}
		else
		{
			if (!WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL"))
			{
				return;
			}
			if (DataController.instance.school != null)
			{
				textName.text = DataController.instance.schoolUniqueAccount.name;
				textEmail.text = DataController.instance.schoolUniqueAccount.email;
				logo.sprite = imgSchool;
				// Builds "first last" and skips parts that are empty or the literal text "null";
				// for example, first name "X" with last name "null" gives "X ".
				string text = "";
				if (!string.IsNullOrEmpty(DataController.instance.schoolUniqueAccount.first_name) && DataController.instance.schoolUniqueAccount.first_name != "null")
				{
					text = DataController.instance.schoolUniqueAccount.first_name + " ";
				}
				if (!string.IsNullOrEmpty(DataController.instance.schoolUniqueAccount.last_name) && DataController.instance.schoolUniqueAccount.last_name != "null")
				{
					text += DataController.instance.schoolUniqueAccount.last_name;
				}
				// Hides the full-name line when it already contains the account name, so that name
				// is not shown twice.
				if (text.Contains(DataController.instance.schoolUniqueAccount.name))
				{
					textNameUserSchool.gameObject.SetActive(value: false);
				}
				else
				{
					textNameUserSchool.text = text;
				}
				string uiKey = "";
				// Any role not listed falls back to the unique-account label.
				switch (DataController.instance.schoolUniqueAccount.role)
				{
				case "unique_account":
					uiKey = "ui_unique_account";
					break;
				case "coordinator":
					uiKey = "ui_coordinator";
					break;
				case "representative":
					uiKey = "ui_representative";
					break;
				case "teacher":
					uiKey = "ui_teacher";
					break;
				case "observer":
					uiKey = "ui_observer";
					break;
				default:
					uiKey = "ui_unique_account";
					break;
				}
				textRoleUserSchool.text = DataController.instance.GetTextUI(uiKey);
				string logo_url = DataController.instance.schoolUniqueAccount.logo_url;
				if (string.IsNullOrEmpty(logo_url) || DataController.instance.schoolUniqueAccount.logo_url == "null")
				{
					setDefaultLogoShool();
					return;
				}
				// The file name is the text after the last "/logos/", or the whole URL if it has
				// none; for example, ".../logos/a.png" gives "a.png".
				string[] array = logo_url.Split(new string[1] { "/logos/" }, System.StringSplitOptions.None);
				string fileName = array[array.Length - 1];
				// The callback is set before loading starts so that a false result swaps back to
				// the default logo.
				uIImageLogo.onDoneLoad = delegate(bool opt)
				{
					if (!opt)
					{
						setDefaultLogoShool();
					}
				};
				uIImageLogo.LoadImgByUrl(logo_url, fileName, true, false, false, true, false);
			}
			else
			{
				Debug.LogError("<header><account> - Null Data School");
			}
		}
	}

	/// <summary>
	/// Hides the downloaded-logo image and shows the generic logo image in its place.
	/// </summary>
	private void setDefaultLogoShool()
	{
		logoSchool.gameObject.SetActive(value: false);
		logo.gameObject.SetActive(value: true);
	}
}
