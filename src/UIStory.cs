/*
 * Lays out the story page screen and passes story actions on to its parts. Start runs ResizeUI,
 * which sizes the page image, text area and keyword window from this object's rect, then links the
 * progress bar back to this view, starts the hand hint and sets the companion banner to white. The
 * bar methods forward to UIStoryBar. The keyword methods fade in a popup with a word and a
 * picture. The button methods switch the next button between its touch and normal looks while
 * starting or stopping its scale animation.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

public class UIStory : MonoBehaviour {

    #region Variables
    public UIStoryBar barStory;

    [Header ("PAGE VIEW")]
    public RectTransform imagePage;
    public RectTransform textPage;
    public RectTransform barBottom;

    [Header ("KEYWORD VIEW")]
    public RectTransform windowsKeyword;
    public RawImage imgKeyword;
    public CanvasGroup cgKeywordView;
    public CanvasGroup cgContainerKeryword;
    public Text textKeyword;

    [HideInInspector]
    public float wImgPage;
    float wWindowsKeyword;
    float xPosYWindowsKeyword;
    float hImgPage;
    float hText;

    [Header ("BUTTONS")]
    public GameObject buttonBack;
    public GameObject buttonNext;
    public GameObject buttonBegin;
    public GameObject endView;
    public Text endText;
    Image buttonExit;

    [Header ("BUTTONS COLOR STATES")]
    public Color colorButtonNormal;
    public Color colorButtonTouch;
    public Color colorArrowNormal;
    public Color colorArrowWhite;

    [Header ("HAND HINT")]
    public UIHandMove handHint;
    public AnimateScalePopUp animButtonNext;
    public Image arrowButtonNext;
    public UICompanionMessage bannerCompanion;

    #endregion
    #region General Methods
    // Use this for initialization
    public void Start () {
        ResizeUI ();
        // Gives the bar a reference back to this view.
        barStory.uIStory = this;
        StartCoroutine (handHint.ShowHandHint (1));
        bannerCompanion.SetBannerWhite ();
    }

    #endregion
    #region  Resize Operations
    public void ResizeUI () {
        float width = GetComponent<RectTransform> ().rect.width;
        // Height left for the page content once the bottom bar's height is taken off.
        float height = GetComponent<RectTransform> ().rect.height - barBottom.GetComponent<RectTransform> ().rect.height;
        Debug.Log ("<story> - barh: " + barBottom.GetComponent<RectTransform> ().rect.height);

        //VIEW IMAGE
        wImgPage = width * 91 / 100;
        // Worked example: a 1000 by 1700 rect with a 100-high bottom bar gives a height of 1600,
        // an image 910 wide and 728 high (5:4) placed 50 down, so the text area starts 778 down
        // and is 1600 - 778 = 822 high.
        hImgPage = wImgPage / 1.25f;

        //Set Image
        imagePage.sizeDelta = new Vector2 (wImgPage, hImgPage);
        imagePage.anchoredPosition = new Vector2 (0, (width * -5 / 100));

        //VIEW TEXT
        float textH = height - (hImgPage - imagePage.anchoredPosition.y);
        hText = textH;
        textPage.sizeDelta = new Vector2 (wImgPage, hText);
        textPage.anchoredPosition = new Vector2 (0, -(hImgPage - imagePage.anchoredPosition.y));

        //WINDOWS KEYWORD
        wWindowsKeyword = width * 50 / 100;
        // With the same numbers, the keyword window is 500 wide and sits 800 down, keeping its own
        // height.
        xPosYWindowsKeyword = height * 50 / 100;

        windowsKeyword.sizeDelta = new Vector2 (wWindowsKeyword, windowsKeyword.rect.height);
        windowsKeyword.anchoredPosition = new Vector2 (0, -xPosYWindowsKeyword);
    }
    #endregion
    #region Set Images and Text
    internal void SetImagePage (Texture2D texture) {
        imagePage.GetComponent<RawImage> ().texture = texture;
    }

    #endregion
    #region KeyWord
    public void SetImageKeyword(string text, Texture2D image){
        textKeyword.text = text;
        imgKeyword.texture = image;
        StartCoroutine(DisplayKeyWordView());
    }
    /// <summary>
    /// Shows the outer keyword view first and its content container 0.1 seconds later, so the two
    /// appear one after the other.
    /// </summary>
    IEnumerator DisplayKeyWordView () {
        Debug.LogWarning ("<story> >> DisplayKeyWordView()");
        UIViewsController.instance.ShowCanvasGroup(cgKeywordView, true);
        yield return new WaitForSeconds(0.1f);
        UIViewsController.instance.ShowCanvasGroup(cgContainerKeryword, true);
    }

    /// <summary>
    /// Both groups are hidden at once, with no delay.
    /// </summary>
    public void HideKeyWordView () {
        UIViewsController.instance.ShowCanvasGroup(cgKeywordView, false);
        UIViewsController.instance.ShowCanvasGroup(cgContainerKeryword, false);
    }
    #endregion
    #region Bar Story

    /// <summary>
    /// SetInfo clears the progress, so the Increase that follows counts the first page as read.
    /// With count 5, the bar animates to one fifth full.
    /// </summary>
    public void InitBar (int count) {
        barStory.Show ();
        barStory.SetInfo (count, false);
        barStory.Increase ();
    }

    public void IncreaseBar () {
        barStory.Increase ();
    }

    public void DecreaseBar () {
        barStory.Decrease ();
    }

    public void ResetBar () {
        barStory.Reset ();
    }

    public void PlayKeywordSound () {
        // Looks up the Story object on every call to play its keyword sound.
        FindObjectOfType<Story> ().keywordAudioSource.Play ();
    }
    #endregion
    #region UI States

    public void SetTouchColor () {
        this.buttonNext.GetComponent<Image> ().color = colorButtonTouch;
    }

    public void SetNormalColor () {
        buttonNext.GetComponent<Image> ().color = colorButtonNormal;
    }

    /// <summary>
    /// Highlights the next button, restarts its scale animation and turns its arrow white.
    /// StopAnimationButtonNext undoes all three.
    /// </summary>
    public void RunAnimationButtonNext () {
        SetTouchColor ();
        animButtonNext.RunAgain ();
        arrowButtonNext.color = colorArrowWhite;
    }

    public void StopAnimationButtonNext () {
        SetNormalColor ();
        animButtonNext.stop = true;
        arrowButtonNext.color = colorArrowNormal;
    }

    #endregion

}
