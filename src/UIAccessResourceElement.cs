/*
 * Shows one resource card: SetInfo fills the localized texts from the data, Update switches the
 * image, title and description off while the card is off-screen and back on when it returns, and
 * the first image fetch waits until the card is fully visible. TouchSeeResource opens the
 * localized link. SetInfo must run before Update, which reads data.nameImg every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAccessResourceElement : MonoBehaviour
{
    public Image image;
    public UIImageDownload imageDownload;
    public Text textTitle;
    public Text textDescription;
    public Text textInfo;
    public UIDataResourceElement data;
    /// <summary>
    /// hided records whether the parts are switched off; needRefresh asks this frame to flip that
    /// state.
    /// </summary>
    bool firstTime = true;
    bool needRefresh = false;
    bool hided = false;

    RectTransform rect;
    void Update()
    {
        // Cards without an image name are never hidden, shown or loaded here.
        if (string.IsNullOrEmpty(data.nameImg))
            return;

        if (rect == null)
            rect = GetComponent<RectTransform>();

        // For a card that starts off-screen, the first frame hides it. When it becomes visible it
        // is shown again, and one frame later firstTime starts the first load.
        if (rect.IsFullyVisibleFrom())
        {
            if (hided)
            {
                needRefresh = true;
            }
            else if (firstTime)
            {
                image.gameObject.SetActive(true);
                firstTime = false;
                LoadImg();
            }
        }
        else
        {
            if (!hided)
                needRefresh = true;
        }

        if (needRefresh)
        {
            needRefresh = false;
            // Passing the current hided value acts as a toggle: true switches the parts on, false
            // switches them off.
            Hide(hided);
        }
    }

    void Hide(bool h)
    {
        image.gameObject.SetActive(h);
        textTitle.gameObject.SetActive(h);
        textDescription.gameObject.SetActive(h);

        if (h)
        {
            // A finished download is requested again when the card is reshown; an unfinished one
            // is left alone.
            if (imageDownload.done)
                LoadImg();
        }

        hided = !hided;
    }

    void LoadImg()
    {
        imageDownload.LoadImgByUrl(WelveLorInfo.URL_CARDS_EXP_IMGS + data.nameImg, data.nameImg, true, false, true, false, false);
    }

    public void SetInfo(UIDataResourceElement data)
    {
        this.data = data;

        // The language code compares without regard to case, and any code other than ES or PT
        // falls back to English.
        if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "ES", System.StringComparison.OrdinalIgnoreCase))
        {
            textTitle.text = data.title.es;
        }
        else if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "PT", System.StringComparison.OrdinalIgnoreCase))
        {
            textTitle.text = data.title.pt;
        }
        else
        {
            textTitle.text = data.title.en;
        }

        if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "ES", System.StringComparison.OrdinalIgnoreCase))
        {
            textDescription.text = data.desc.es;
        }
        else if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "PT", System.StringComparison.OrdinalIgnoreCase))
        {
            textDescription.text = data.desc.pt;
        }
        else
        {
            textDescription.text = data.desc.en;
        }

        if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "ES", System.StringComparison.OrdinalIgnoreCase))
        {
            textInfo.text = data.info.es;
        }
        else if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "PT", System.StringComparison.OrdinalIgnoreCase))
        {
            textInfo.text = data.info.pt;
        }
        else
        {
            textInfo.text = data.info.en;
        }
    }

    public void TouchSeeResource()
    {
        string url = "";

        if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "ES", System.StringComparison.OrdinalIgnoreCase))
        {
            url = data.urls.es;
        }
        else if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "PT", System.StringComparison.OrdinalIgnoreCase))
        {
            url = data.urls.pt;
        }
        else
        {
            url = data.urls.en;
        }

        Application.OpenURL(url);
    }
}
