/*
 * Builds a row of numbered, colour-cycled buttons and keeps one of them selected. The selected
 * button is raised and fully opaque, and the others are lowered and partly transparent. CreateNew
 * lays the buttons out through a coroutine and, the first time, slides the row up into view. The
 * selection then moves through IncreaseBar, DecreaseBar, ResetBar or a button click, all of which
 * go through SetBarAt. SetBarAt calls the onChange callback on every change except the very first
 * placement.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using NorriRex;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelBarRainbow : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; button clicks route through it, so they reach the most recently awakened
    /// instance.
    /// </summary>
    public static LevelBarRainbow instance;

    [Header("Level Bar Color Script")] public GameObject barButton;
    public Color32[] colors;

    private float widthCanvas;
    private float buttonInactiveOffsetY;
    private float buttonWidth;
    private float buttonHeight;
    public int index;
    public int number;
    /// <summary>
    /// Not reset between CreateNew calls, so a later call continues the colour cycle where the
    /// previous one stopped.
    /// </summary>
    private int indexColor;
    private int indexInitial;
    private UnityAction callbackOnChange;
    private bool initialized;
    private List<ButtonLBColor> buttons = new List<ButtonLBColor>();

    private void Awake()
    {
        instance = this;
    }

    public void CreateNew(int amount, int startAt, bool interactable, UnityAction onChange)
    {
        StartCoroutine(SetLevelInfoCR(amount, startAt, interactable, onChange));
    }

    /// <summary>
    /// Sizes buttons from the canvas width. A 1200-wide canvas gives buttons 100 wide, 160 high and
    /// spaced 10 apart. If 15 are requested, 1500 &gt; 1200, so the width shrinks to 80 while the
    /// spacing stays 10.
    /// </summary>
    private IEnumerator SetLevelInfoCR(int amount, int startAt, bool interactable, UnityAction onChange)
    {
        index = startAt;
        callbackOnChange = onChange;
        RectTransform rctm = GetComponent<RectTransform>();
        widthCanvas = rctm.rect.width;
        buttonWidth = widthCanvas / 12;
        buttonHeight = buttonWidth * 1.6f;
        if (!initialized)
        {
            // On first use, the container starts one button height down and is tweened up to y = 0
            // after the buttons are built.
            barButton.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -buttonHeight);
        }
        float buttonsSpaceX = buttonWidth / 10f;

        if (buttonWidth * amount > widthCanvas)
        {
            buttonWidth = widthCanvas / amount;
        }

        buttonInactiveOffsetY = buttonHeight / 8;
        GridLayoutGroup grid = barButton.transform.parent.GetComponent<GridLayoutGroup>();
        grid.enabled = true;
        grid.cellSize = new Vector2((buttonWidth - buttonsSpaceX), (buttonHeight));
        grid.spacing = new Vector2((buttonsSpaceX), 0f);
        barButton.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(widthCanvas, buttonHeight);

        for (int i = 0; i < amount; i++)
        {
            GameObject newButton = Instantiate(barButton, barButton.transform.parent);
            ButtonLBColor newButtonSctipted = new ButtonLBColor();

            newButtonSctipted.SetButton(newButton.GetComponent<Button>(), i, interactable);
            Image image = newButton.GetComponent<Image>();
            image.color = colors[indexColor];

            if (indexColor < colors.Length - 1)
            {
                indexColor++;
            }
            else
            {
                indexColor = 0;
            }

            newButton.GetComponent<OnlyOneEdgeModifier>().Radius = buttonWidth / 5;
            Text txt = newButton.transform.GetChild(0).GetComponent<Text>();
            txt.fontSize = Mathf.RoundToInt(buttonWidth * 0.8f);
            txt.text = (i + 1).ToString();
            newButtonSctipted.rect = newButton.GetComponent<RectTransform>();
            newButtonSctipted.image = image;
            buttons.Add(newButtonSctipted);
            newButton.SetActive(true);
        }

        // The grid places the clones, then is turned off so the LeanTween Y moves in SetBarAt are
        // not overridden by the layout.
        yield return new WaitForSeconds(0.2f);

        grid.enabled = false;

        if (!initialized)
        {
            indexInitial = startAt;
            LeanTween.moveY(barButton.transform.parent.gameObject, 0f, 1f).setEaseInOutSine();
        }

        SetBarAt(startAt);
    }

    /// <summary>
    /// Clamped to the last button, but SetBarAt still runs, so the callback fires even when the
    /// index does not change.
    /// </summary>
    public void IncreaseBar()
    {
        if (index < buttons.Count - 1)
        {
            index++;
        }

        SetBarAt(index);
    }

    public void DecreaseBar()
    {
        if (index > 0)
        {
            index--;
        }

        SetBarAt(index);
    }

    /// <summary>
    /// A soft reset returns to indexInitial, the startAt of the first creation; a hard reset goes
    /// to the first button.
    /// </summary>
    public void ResetBar(bool hardReset = false)
    {
        index = hardReset ? 0 : indexInitial;
        SetBarAt(index);
    }

    /// <summary>
    /// The selected button goes to alpha 255 at buttonHeight. The others go to alpha 200 at
    /// buttonHeight minus one eighth, e.g. 160 against 140.
    /// </summary>
    public void SetBarAt(int pos)
    {
        index = pos;
        number = index + 1;
        
        for (int i = 0; i < buttons.Count; i++)
        {
            Color32 clr = buttons[i].image.color;
            var yPos = 0f;

            if (i != pos)
            {
                buttons[i].image.color = new Color32(clr.r, clr.g, clr.b, 200);
                yPos = buttonHeight - buttonInactiveOffsetY;
            }
            else
            {
                buttons[i].image.color = new Color32(clr.r, clr.g, clr.b, 255);
                yPos = buttonHeight;
            }

            LeanTween.moveLocalY(buttons[i].rect.gameObject, yPos, 0.3f).setEaseInOutSine();
        }

        // initialized is still false on the placement made at creation, so that call does not
        // trigger onChange.
        if (initialized && callbackOnChange != null)
        {
            callbackOnChange();
        }

        initialized = true;
    }

    public Transform GetNumberTransform(int at)
    {
        return buttons[at].rect.transform;
    }

    public bool IsCompleted()
    {
        return index == buttons.Count - 1;
    }

    public class ButtonLBColor
    {
        public RectTransform rect;
        public Image image;

        /// <summary>
        /// p is captured per button, so each click selects that button's own zero-based position.
        /// </summary>
        public void SetButton(Button b, int p, bool interactable)
        {
            b.interactable = interactable;

            b.onClick.AddListener(() =>
            {
                LevelBarRainbow.instance.SetBarAt(p);
            });
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
