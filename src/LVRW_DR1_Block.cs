/*
 * Drives one true-or-false statement block: Set fills the phrase from the localized text keyed by
 * the block id, sets the image and sizes every part from one size value. The two buttons call
 * OnBtn with their answer. A matching answer marks the block done and reports it to the
 * Read_Words_DR_1 challenge, and a mismatch reports a wrong drop. Tapping the phrase asks that
 * challenge to play the audio under the same key.
 */
using UnityEngine;
using UnityEngine.UI;

public class LVRW_DR1_Block : MonoBehaviour
{
    //UI
    public string id;
    public Image uiCard;
    public Text uiTextPhrase;
    public Button btnTrue;
    public Button btnFalse;
    public RectTransform top;
    public RectTransform bottom;
    public GameObject checkMark;

    //Internal
    bool correct;
    private void Awake()
    {
        btnTrue.onClick.AddListener(delegate {
            OnBtn(true);
        });
        btnFalse.onClick.AddListener(delegate {
            OnBtn(false);
        });
    }
    /// <summary>
    /// Worked example: size 200 gives a block 300 high, a 200 × 200 card, 140 × 70 buttons, a top
    /// row 240 high with spacing 40, a bottom row 200 high and an 800 × 200 text collider.
    /// </summary>
    public void Set(string i, bool c, Sprite spr, float size, int fSize)
    {
        id = i;
        correct = c;
        uiTextPhrase.fontSize = fSize;
        uiTextPhrase.text = DataController.instance.GetTextActivities("p_lvrw_dr1_" + i);
        uiCard.sprite = spr;
        RectTransform btnRect = GetComponent<RectTransform>();
        btnRect.sizeDelta = new Vector2(btnRect.sizeDelta.x,size * 1.5f);
        uiCard.GetComponent<RectTransform>().sizeDelta = Vector2.one * size;
        float btnSize = size * 7 / 10;
        btnTrue.GetComponent<RectTransform>().sizeDelta = new Vector2(btnSize, btnSize / 2);
        btnFalse.GetComponent<RectTransform>().sizeDelta = new Vector2(btnSize, btnSize / 2);
        btnTrue.transform.GetChild(0).GetComponent<Text>().fontSize = fSize + 4;
        btnFalse.transform.GetChild(0).GetComponent<Text>().fontSize = fSize + 4;
        top.sizeDelta = new Vector2(top.sizeDelta.x, size * 1.2f);
        // The bottom row takes its width from the top row.
        bottom.sizeDelta = new Vector2(top.sizeDelta.x, size);
        top.GetComponent<HorizontalLayoutGroup>().spacing = size / 5;

        uiTextPhrase.GetComponent<BoxCollider2D>().size = new Vector2(size * 4, size);
        uiTextPhrase.GetComponent<Button>().onClick.AddListener(OnClickText);
        checkMark.SetActive(false);
    }
    void OnClickText()
    {
        Challenge_LIN_VIS_Read_Words_DR_1.instance.PlayAudio("p_lvrw_dr1_" + id);
    }
    void OnBtn(bool opt)
    {
        // A right answer freezes both buttons and the phrase, greys the unused button and reports
        // the chosen value as "true" or "false"; a wrong answer leaves everything enabled for
        // another try.
        if (correct == opt)
        {
            checkMark.SetActive(true);
            btnTrue.interactable = false;
            btnFalse.interactable = false;

            if (opt)
            {
                btnFalse.GetComponent<Image>().color = new Color32(100, 100, 100, 100);
            }
            else
            {
                btnTrue.GetComponent<Image>().color = new Color32(100, 100, 100, 100);
            }
            uiTextPhrase.GetComponent<Button>().interactable = false;

            Challenge_LIN_VIS_Read_Words_DR_1.instance.OnDropCorrect(id, opt ? "true" : "false");
        }
        else
        {
            Challenge_LIN_VIS_Read_Words_DR_1.instance.OnDropWrong(id);
        }
    }
}
