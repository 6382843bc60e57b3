/*
 * Drives one draggable syllable underline in stage 1 and reports a full drag to the challenge's
 * static instance.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LIN_VIS_ISDW_Slider : MonoBehaviour
{
    public int index;
    public string word;
    public Text uiText;
    public Slider uiSlider;
    public GameObject underlineFx;

    void Awake()
    {
        uiSlider.onValueChanged.AddListener(delegate { ValueChangeCheck(); });
    }

    /// <summary>
    /// Rests at 33 with the underline hidden; uiText shows the accent-free text while word keeps
    /// the written form.
    /// </summary>
    public void Set(int index, string word, string wordNoAccent)
    {
        this.index = index;
        this.word = word;
        uiText.text = wordNoAccent;
        uiSlider.value = 33;
        underlineFx.SetActive(false);
    }

    public void ValueChangeCheck()
    {
        // Values below 33 are pinned to 32 and hide the underline, so it shows only from 33 up.
        if(this.uiSlider.value < 33)
        {
            uiSlider.value = 32;
            underlineFx.SetActive(false);
        }
        else
        {
            underlineFx.SetActive(true);
        }
    }

    public void OnUp()
    {
        // Only a release at 100 counts: a syllable that StringUtils.IsAlpha rejects is right and
        // reveals its written form; any other is a miss and snaps back.
        if(uiSlider.value == 100)
        {
            string sylword = Challenge_LIN_VIS_Identify_Sobresdrujulas_Words.instance.currentSylWord.syllables[index];
            if (!StringUtils.IsAlpha(this.word))
            {
                Challenge_LIN_VIS_Identify_Sobresdrujulas_Words.instance.OnDropCorrect(this.word);
                uiText.text = word;
            }
            else
            {
                Challenge_LIN_VIS_Identify_Sobresdrujulas_Words.instance.OnDropWrong(this.word);
                uiSlider.value = 33;
                underlineFx.SetActive(false);
            }
        }
        else
        {
            uiSlider.value = 33;
            underlineFx.SetActive(false);
        }
    }
}
