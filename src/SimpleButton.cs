/*
 * Drives one answer button in a group of choices. Pressing it hides the shadows of the other
 * buttons, fades in an overlay, and shows and plays the button's name. Clicking runs the
 * correct-answer callback, which turns the button green and blocks clicks on the whole group, or
 * the wrong-answer callback, which flashes it red and fades back over one second. The group shares
 * one list through SetSiblings, and enabledShadowSiblings keeps repeated enter and exit events
 * from toggling sibling shadows twice. SetButtonText and SetAudioClip need to be called before a
 * press, since the banner reads both.
 */
using UnityEngine.UI.ProceduralImage;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SimpleButton : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IPointerEnterHandler
{
    public Text uiText;
    public Action onCorrectAnswer;
    public Action onWrongAnswer;

    /// <summary>
    /// True while the other buttons' shadows are shown.
    /// </summary>
    bool enabledShadowSiblings = true;
    RectTransform rectTransform;
    List<SimpleButton> siblings;
    CanvasGroup canvasGroup;
    /// <summary>
    /// Set once the correct-answer callback runs; nothing in this class sets it back to false.
    /// </summary>
    bool correctClicked = false;
    public Shadow shadow;
    AnimateScaleUpDown scaleAnimationsScr;
    public ProceduralImage proceduralImage;

    Color textColor;
    Color shadowColor;
    AudioClip buttonNameClip;
    string buttonName;
    AudioSource audioSource;

    bool initialized = false;

    AspectRatioFitter aspectRatioFitter;

    public Image imageShadow;

    public GameObject checkmark;

    public Image image;

    public Color32 greenTurquoiseStrong;
    public Color32 redStrong;

    bool pointerDown = false;

    IEnumerator canvasGroupAlphaRtn;
    IEnumerator wrongAnswerAnimation;
    IEnumerator imageShadowAlpha;

    private void Awake()
    {
        if (audioSource == null)
        {
            // Each button gets its own AudioSource, which plays only through PlayAudioClip.
            audioSource = gameObject.AddComponent<AudioSource>();
            audioSource.playOnAwake = false;
        }
        aspectRatioFitter = GetComponent<AspectRatioFitter>();
    }

    void Start()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        if (shadow == null)
        {
            // Inspector-assigned references win; a component lookup happens only when they are
            // empty.
            shadow = GetComponent<Shadow>();
        }
        scaleAnimationsScr = GetComponent<AnimateScaleUpDown>();
        if (proceduralImage == null)
        {
            proceduralImage = GetComponent<ProceduralImage>();
        }

        if (uiText != null)
        {
            textColor = uiText.color;
        }
       
        // The original shadow colour is kept so AnimateWrongSelection can fade back to it; a
        // Shadow must exist by now.
        shadowColor = shadow.effectColor;

        // Lets EnableRaycast tell whether Start has already run.
        initialized = true;
    }

    public void SetButtonText(string text)
    {
        if (uiText != null)
        {
            uiText.text = text;
        }
        // Kept apart from uiText, which may be null, because the banner shows this name.
        buttonName = text;
    }

    public void SetButtonRect(Vector2 offsetMin, Vector2 offsetMax, Vector2 anchorMin, Vector2 anchorMax)
    {
        // rectTransform is assigned only here. DisableShadow and EnableShadow write to it when
        // there is no AspectRatioFitter, so in that case this must run before them.
        rectTransform = GetComponent<RectTransform>();
        rectTransform.anchorMin = anchorMin;
        rectTransform.anchorMax = anchorMax;
        rectTransform.offsetMin = offsetMin;
        rectTransform.offsetMax = offsetMax;
    }

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        Debug.Log("<button> Touch");
        // When both callbacks are set, only the correct-answer one runs.
        if (onCorrectAnswer != null)
        {
            onCorrectAnswer();
            correctClicked = true;
            proceduralImage.raycastTarget = false;
            EnableShadowSiblings();
            // The loop has no self check, so this button is blocked too if it is in the list.
            DisableSiblingsClick();

            proceduralImage.color = greenTurquoiseStrong;
            if (uiText != null)
            {
                uiText.color = Color.white;
            }
            float h, s, v;
            Color.RGBToHSV(greenTurquoiseStrong, out h, out s, out v);
            // The shadow takes green's hue and saturation with value lowered by 0.25, for example
            // 0.8 to 0.55, at half alpha.
            Color greenShadowColor = Color.HSVToRGB(h, s, v - 0.25f);
            greenShadowColor.a = 0.5f;
            shadow.effectColor = greenShadowColor;
            if (checkmark != null)
            {
                checkmark.SetActive(true);
            }
        }
        else if (onWrongAnswer != null)
        {
            onWrongAnswer();

            if (wrongAnswerAnimation != null)
            {
                StopCoroutine(wrongAnswerAnimation);
            }
            wrongAnswerAnimation = AnimateWrongSelection();
            StartCoroutine(wrongAnswerAnimation);
        }

        // After a wrong click, or with no callbacks, the shadows hidden on press are restored; a
        // correct click restored them above already.
        if (!correctClicked)
        {
            EnableShadowSiblings();
            correctClicked = false;
        }
    }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        pointerDown = true;
        Debug.Log("down");

        // Pressing hides the other buttons' shadows, which also shifts their top edges.
        DisableShadowSiblings();

        ShowButtonNameOnBanner();
        if (imageShadow != null)
        {
            if (imageShadowAlpha != null)
            {
                StopCoroutine(imageShadowAlpha);
            }
            // The overlay fades to 0.25 alpha on press and back to 0 on release; stopping the
            // previous fade keeps the two from fighting.
            imageShadowAlpha = ShowImageShadow(0.25f);
            StartCoroutine(imageShadowAlpha);
            DisableShadow();
        }
    }

    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        pointerDown = false;
        Debug.Log("up");
        if (imageShadow != null)
        {
            if (imageShadowAlpha != null)
            {
                StopCoroutine(imageShadowAlpha);
            }
            imageShadowAlpha = ShowImageShadow(0f);
            StartCoroutine(imageShadowAlpha);
            EnableShadow();
        }
    }

    public void ActivateButton()
    {
        this.gameObject.SetActive(true);
    }

    public void SetAudioClip(AudioClip clip)
    {
        buttonNameClip = clip;
        audioSource.clip = clip;
    }

    public void PlayAudioClip()
    {
        audioSource.Play();
    }

    public void SetSiblings(List<SimpleButton> siblings)
    {
        this.siblings = siblings;
    }

    public void DisableShadow()
    {
        if (aspectRatioFitter == null)
        {
            // offsetMax.y becomes half the shadow's vertical distance; with an effectDistance y of
            // -4 the top edge drops 2 units until EnableShadow sets it back to 0. offsetMax.x is
            // also forced to 0. This is skipped when an AspectRatioFitter controls the size.
            rectTransform.offsetMax = new Vector2(0, shadow.effectDistance.y / 2);
        }
        shadow.enabled = false;
    }

    public void EnableShadow()
    {
        if (aspectRatioFitter == null)
        {
            rectTransform.offsetMax = new Vector2(0, 0);
        }
        shadow.enabled = true;
    }

    public void FadeInButton()
    {
        EnableShadow();

        if (canvasGroupAlphaRtn != null)
        {
            StopCoroutine(canvasGroupAlphaRtn);
        }
        canvasGroupAlphaRtn = AnimateCanvasGroupAlpha(1);
        StartCoroutine(canvasGroupAlphaRtn);

        // Requires uiText and restores the colour captured in Start.
        uiText.color = textColor;
    }

    public void FadeOutButton(float alphaValue)
    {
        DisableShadow();

        if (canvasGroupAlphaRtn != null)
        {
            StopCoroutine(canvasGroupAlphaRtn);
        }
        canvasGroupAlphaRtn = AnimateCanvasGroupAlpha(alphaValue);
        StartCoroutine(canvasGroupAlphaRtn);

        uiText.color = Color.white;
    }

    IEnumerator AnimateCanvasGroupAlpha(float toValue)
    {
        float interpolator = 0;
        float timming = 0.25f;
        float initialAlpha = canvasGroup.alpha;
        // Ends only when alpha equals toValue exactly; Mathf.Lerp clamps its factor, so once the
        // interpolator reaches 1 (about 0.25 s) alpha lands exactly on the target.
        while (!canvasGroup.alpha.Equals(toValue))
        {
            interpolator += Time.deltaTime / timming;
            canvasGroup.alpha = Mathf.Lerp(initialAlpha, toValue, interpolator);
            yield return null;
        }
    }

    void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
    {
        // While held, sliding off restores the other shadows and sliding back hides them again.
        if (pointerDown)
        {
            EnableShadowSiblings();
        }
    }

    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
    {
        if (pointerDown)
        {
            DisableShadowSiblings();
        }
    }

    void FadeInSiblings()
    {      
        // Requires siblings to be set; skips this button itself.
        for (int i = 0; i < siblings.Count; i++)
        {
            if (siblings[i] != this) 
            {
                siblings[i].FadeInButton();
            }
        }
    }

    void FadeOutSiblings(float alphaValue)
    {
        for (int i = 0; i < siblings.Count; i++)
        {
            if (siblings[i] != this)
            {
                siblings[i].FadeOutButton(alphaValue);
            }
        }
    }

    void DisableShadowSiblings()
    {
        if (siblings != null && enabledShadowSiblings)
        {
            for (int i = 0; i < siblings.Count; i++)
            {
                if (siblings[i] != this)
                {
                    siblings[i].DisableShadow();
                }
            }
        }
        // Cleared even when siblings is null, so the next EnableShadowSiblings resets the flag
        // without touching any button.
        enabledShadowSiblings = false;
    }

    void EnableShadowSiblings()
    {
        if (siblings != null && !enabledShadowSiblings)
        {
            for (int i = 0; i < siblings.Count; i++)
            {
                if (siblings[i] != this)
                {
                    siblings[i].EnableShadow();
                }
            }
        }
        enabledShadowSiblings = true;
    }

    void DisableSiblingsClick()
    {
        // Every listed button, this one included, must have a proceduralImage.
        for (int i = 0; i < siblings.Count; i++)
        {
            siblings[i].proceduralImage.raycastTarget = false;
        }
    }

    public void ScaleDown()
    {
        // Only sets goToOrigin on the AnimateScaleUpDown found in Start.
        scaleAnimationsScr.goToOrigin = true;
    }

    public void EnableRaycast()
    {
        if (!initialized)
        {
            // Runs the Start lookups early so proceduralImage is found if this is called before
            // Unity's own Start.
            Start();
        }
        proceduralImage.raycastTarget = true;
    }

    public void SetTextMargin(Vector2 margin)
    {
        RectTransform txtRt = uiText.GetComponent<RectTransform>();
        txtRt.offsetMin = margin;
        // Negating the margin insets all four edges: (10, 5) gives offsetMin (10, 5) and offsetMax
        // (-10, -5).
        txtRt.offsetMax = -margin;
    }

    IEnumerator AnimateWrongSelection()
    {
        float interpolator = 0;
        float timming = 1f;

        proceduralImage.color = redStrong;
        if (uiText != null)
        {
            uiText.color = Color.white;
        }

        float h, s, v;
        Color.RGBToHSV(redStrong, out h, out s, out v);
        // A darker shadow than the green one: value lowered by 0.45, alpha 0.25.
        Color redShadowColor = Color.HSVToRGB(h, s, v - 0.45f);
        redShadowColor.a = 0.25f;
        shadow.effectColor = redShadowColor;

        // Over one second the background fades to white rather than its earlier colour, while text
        // and shadow return to their Start colours.
        while (interpolator < 1)
        {
            interpolator += Time.deltaTime / timming;

            proceduralImage.color = Color.Lerp(redStrong, Color.white, interpolator);

            if (uiText != null)
            {
                uiText.color = Color.Lerp(Color.white, textColor, interpolator);
            }

            shadow.effectColor = Color.Lerp(redShadowColor, shadowColor, interpolator);
            yield return null;
        }
    }

    public void ShowButtonNameOnBanner()
    {
        UIViewsController.instance.companionMsg.PutInTop();
        UIViewsController.instance.companionMsg.SetOneLineExpresion(buttonName);
        // The banner stays up for the clip length plus one second, for example 2.5 s for a 1.5 s
        // clip, so SetAudioClip must have been called.
        UIViewsController.instance.companionMsg.ShowMessage(buttonNameClip.length + 1, false);
        PlayAudioClip();
    }

    IEnumerator ShowImageShadow(float alphaValue)
    {
        float interpolator = 0;
        float timming = 0.25f;
        Color initImageShadowAlpha = imageShadow.color;
        Color toImageShadowAlpha = imageShadow.color;
        // Only alpha changes; the RGB values come from the overlay's colour when the fade starts.
        toImageShadowAlpha.a = alphaValue;

        while (interpolator < 1)
        {
            interpolator += Time.deltaTime / timming;

            imageShadow.color = Color.Lerp(initImageShadowAlpha, toImageShadowAlpha, interpolator);
            yield return null;
        }
    }

    public void SetButtonImage(Sprite sprite)
    {
        // Requires image to be assigned.
        image.sprite = sprite;
    }
}
