/*
 * Builds a scrollable terms-and-conditions panel from a language-specific JSON resource. Start
 * derives the widths and margins from the panel and scrollbar sizes, using larger margins on
 * phones than on tablets. It stacks one Text per JSON entry through AddTextObject, which advances
 * the shared `posY` and `hContent`. It then places the OK button below the last text. The final
 * content size is applied on the next Update through `refreshSize`. While the panel is open, one
 * child of the "CameraChallenge63D" object is hidden; it is shown again on close.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

using SimpleJSON;

public class UITermsConditions : MonoBehaviour
{
    public GameObject content;
    public GameObject scrollBar;
    public GameObject textObject;
    public GameObject buttoOk;

    RectTransform rectTransform;
    float wContent;
    float wScrollView;
    float wScrollBar;
    float wText;
    float posY;

    /// <summary>
    /// Accumulates content height. It starts at 10, and the top margin, each text block, and a
    /// closing tail are added to it.
    /// </summary>
    float hContent = 10f;

    float marginTop;

    string t1;
    string t2;
    string t3;
    string t4;

    List<string> toProcess;

    GameObject companion;

    void Start()
    {
        rectTransform = gameObject.GetComponent<RectTransform>();
        wScrollView = rectTransform.rect.width;

        rectTransform = scrollBar.GetComponent<RectTransform>();
        wScrollBar = rectTransform.rect.width;
        rectTransform.sizeDelta = new Vector2(WelveLorInfo.GetSizeByDpi(rectTransform.rect.width), rectTransform.rect.yMax);

        // Example: a 1000-wide view with a 20-wide scrollbar gives content 960 wide, a top margin
        // of -48, and text 864 wide.
        wContent = wScrollView - (wScrollBar * 2);

        marginTop = -wContent * 5f / 100f;

        if (!WelveLorInfo.IsTablet(OnboardingLoginSignUp.screenWidth))
        {
            // Negative because it moves down. On phones it is 5% of the content width (-48 for
            // 960), on tablets 2.5%.
            marginInLine = -wContent * 5f / 100f;
        }
        else
        {
            marginInLine = -wContent * 2.5f / 100f;
        }

        posY = marginTop;
        hContent = hContent + (posY * -1);
        wText = wContent - (wContent * 10f / 100f);

        // Only the entry values are used, in JSON order; the resource name ends in the lower-cased
        // app language.
        JSONNode termsFile = JSON.Parse(Resources.Load<TextAsset>("I18N/terms_conditions_" + WelveLorInfo.instance.LANGUAGE_APP.ToLower()).text);
        int total = termsFile.Count;

        List<string> templist = new List<string>();
        for (int p = 0; p < termsFile.Count; p++)
        {
            templist.Add(termsFile[p].Value);
        }

        for (int i = 0; i < termsFile.Count; i++)
        {
            string newText = templist[i];
            AddTextObject(newText);

            if (i == termsFile.Count - 1)
            {
                // After the last text, ten line margins are added so the OK button fits below the
                // text.
                hContent = hContent + (marginInLine * -10);
                refreshSize = true;
            }
        }

        rectTransform = buttoOk.GetComponent<RectTransform>();

        if (!WelveLorInfo.IsTablet(OnboardingLoginSignUp.screenWidth))
        {
            // `posY` is already below the last text here, so the button sits one line margin
            // (phones) or half a margin (tablets) lower.
            rectTransform.localPosition = new Vector2(rectTransform.localPosition.x, posY + marginInLine);
        }
        else
        {
            rectTransform.localPosition = new Vector2(rectTransform.localPosition.x, posY + (marginInLine / 2f));
        }


        float sizeButton;

        if (!WelveLorInfo.IsTablet(OnboardingLoginSignUp.screenWidth))
        {
            sizeButton = wScrollView / 1.8f;
            rectTransform.sizeDelta = new Vector2(sizeButton, sizeButton / 3.4f);
        }
        else
        {
            sizeButton = wScrollView / 2f;
            rectTransform.sizeDelta = new Vector2(sizeButton, sizeButton / 4f);
        }


        // Second child of that object; it is hidden while the terms are open.
        companion = GameObject.Find("CameraChallenge63D").transform.GetChild(1).gameObject;

        if (companion != null)
        {
            companion.SetActive(false);
        }

    }

    bool refreshSize;

    /// <summary>
    /// Applies the content size and resets its position once all texts have been added.
    /// </summary>
    void Update()
    {
        if (refreshSize)
        {
            refreshSize = false;

            Debug.Log("<size> hContent: " + hContent);

            rectTransform = content.GetComponent<RectTransform>();
            rectTransform.localPosition = new Vector2(0f, 0f);

            rectTransform.sizeDelta = new Vector2(wContent, hContent);
        }
    }


    int i;
    float marginInLine;

    /// <summary>
    /// Stacks one text downward. For example, a preferred height of 200 with a margin of -48 adds
    /// 248 to `hContent` and moves `posY` down by 248.
    /// </summary>
    void AddTextObject(string newText)
    {
        GameObject newTextObject = Instantiate(textObject);
        newTextObject.name = "Text_" + i;
        newTextObject.transform.SetParent(content.transform);

        Text text = newTextObject.GetComponent<Text>();
        text.enabled = true;
        text.text = newText;

        rectTransform = newTextObject.GetComponent<RectTransform>();
        rectTransform.anchoredPosition = new Vector2(0f, posY);
        rectTransform.sizeDelta = new Vector2(wText, rectTransform.sizeDelta.y);

        float newSize = text.preferredHeight * -1;

        float marginBottomInLines = (newSize + marginInLine) * -1;

        hContent = hContent + marginBottomInLines;

        newSize = newSize + marginInLine;

        posY = posY + newSize;

        i++;
    }


    /// <summary>
    /// Disables the companion's capsule collider; closing the panel does not turn it back on.
    /// </summary>
    public void touchTermsConditions()
    {
        companion.GetComponent<CapsuleCollider>().enabled = false;
    }

    public void CloseTermsConditions()
    {
        if (companion != null)
        {
            companion.SetActive(true);
        }

        Destroy(gameObject);
    }
}
