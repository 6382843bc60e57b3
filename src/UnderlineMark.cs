/*
 * Shows one word of the phrase with a Slider under it as the underline. When the slider is dragged
 * to its end, the mark reports correct or incorrect to the challenge's static instance and tints
 * the fill. Set must be called after instantiation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UnderlineMark : MonoBehaviour
{
    public string word;
    public Slider mark;

    public Transform fromHint;
    public Transform toHint;

    public Color32 correct;
    public Color32 wrong;
    public Color32 normal;

    private RectTransform rect;
    private Text wordText;
    private bool isCorrect = false;
    private float scale = 2.8f;

    private Challenge_LIN_VIS_Underline_Word_1 mainScript;

    /// <summary>
    /// Reads the static instance, so the challenge's Awake must have run first.
    /// </summary>
    void Awake()
    {
        mainScript = Challenge_LIN_VIS_Underline_Word_1.instance;
    }

    public void Set(string id, string tname, float ratio, bool correct)
    {
        this.rect = this.GetComponent<RectTransform>();
        this.wordText = this.GetComponent<Text>();

        this.isCorrect = correct;
        this.word = id;
        this.wordText.text = tname;
        // Font size and row height are both ratio divided by 2.8; a ratio of 200 gives font 71 and
        // height about 71.4.
        this.wordText.fontSize = Mathf.RoundToInt(ratio / scale);
        this.mark.value = 0f;
        this.gameObject.SetActive(true);

        this.rect.sizeDelta = new Vector2(this.rect.sizeDelta.x, (ratio / scale));
        this.mark.handleRect.sizeDelta = new Vector2((ratio / scale), (ratio / scale));
        // The handle is made fully transparent, so only the fill shows as the underline.
        this.mark.handleRect.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
        this.SetColor(this.normal);
    }

    /// <summary>
    /// Acts only when the value is exactly 1, the slider's end.
    /// </summary>
    public void GetSliderValue()
    {
        if (this.mark.value == 1f)
        {
            if (this.isCorrect)
            {
                this.mainScript.OnCorrect(this.word);
                StartCoroutine(this.ApplyColor(this.correct));
            }
            else
            {
                this.mainScript.OnIncorrect();
                StartCoroutine(this.ApplyColor(this.wrong, true));
            }
        }
    }

    /// <summary>
    /// A wrong colour reverts after one second and the slider resets to 0 for another try; a
    /// correct colour stays.
    /// </summary>
    IEnumerator ApplyColor(Color32 col, bool restart = false)
    {
        this.SetColor(col);
        yield return new WaitForSeconds(1f);
        if (restart)
        {
            SetColor(this.normal);
            this.mark.value = 0f;
        }
    }

    private void SetColor(Color32 col)
    {
        this.mark.fillRect.gameObject.GetComponent<Image>().color = col;
    }
}
