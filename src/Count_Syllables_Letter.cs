/*
 * Shows one letter of a spelled word as a UI Text, keeps its syllable group and colour, and sets
 * its rect width from the letter's shape. A press is forwarded to whichever syllable challenge has
 * a static instance.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class Count_Syllables_Letter : MonoBehaviour, IPointerDownHandler
{
    Text m_text;
    RectTransform m_rect;
    string sylGroup;
    Vector3 initialScale;
    public float size = 0;

    Color color;

    void Awake()
    {

        m_text = GetComponent<Text>();
        m_rect = GetComponent<RectTransform>();
        // Captured once, so that repeated touch animations always return to the same scale.
        initialScale = transform.localScale;
    }

    /// <summary>
    /// pos sets only the x anchor, and the current y is kept.
    /// </summary>
    public void Set(string t, float pos, Color col, string sylg, Font font = null)
    {
        if (font != null) { m_text.font = font; }
        color = col;
        m_text.text = t.ToUpper();
        m_text.color = color;
        m_rect.anchoredPosition = new Vector2(pos, m_rect.anchoredPosition.y);
        sylGroup = sylg;

        string tLower = t.ToLower();

        // Widths are 27 for m and w, 9 for i and í (shown lower-case), and 20 for others, each
        // plus 2; so m gets 29 and a gets 22. The caller sums these to size the word container.
        if (tLower == "m" || tLower == "w")
        {
            size = 27;
        }
        else if (tLower == "i" || tLower == "í")
        {
            size = 9;
            m_text.text = tLower;
        }
        else
        {
            size = 20;
        }

        size = size + 2;
        m_rect.sizeDelta = new Vector2(size, m_rect.sizeDelta.y);
    }

    public string GetSylGroup()
    {
        return sylGroup;
    }

    public Color GetColor()
    {
        return color;
    }

    public void AnimateOnTouch()
    {
        LeanTween.scale(gameObject, initialScale * 1.2f, 0.5f).setEase(LeanTweenType.easeOutBack);
        // The shrink back is delayed 0.5 s, the length of the grow tween.
        LeanTween.scale(gameObject, initialScale, 0.5f).setEase(LeanTweenType.easeOutBack).setDelay(0.5f);
    }

    public void DisableRaycasts()
    {
        m_text.raycastTarget = false;
    }

    /// <summary>
    /// Each check is independent, so a touch reaches every challenge whose instance is set; the
    /// positions challenge plays the sound without checking any block flag.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (Challenge_LIN_MAT_Count_Syllables.instance != null)
        {
            if (!Challenge_LIN_MAT_Count_Syllables.instance.blockInteraction)
            {
                Challenge_LIN_MAT_Count_Syllables.instance.AnimateSylAll();
            }
        }

        if (Challenge_LIN_MAT_Count_Syllables_Filling_1.instance != null)
        {
            if (!Challenge_LIN_MAT_Count_Syllables_Filling_1.instance.blockInteraction)
            {
                Challenge_LIN_MAT_Count_Syllables_Filling_1.instance.AnimateSyl();
            }
        }

        if (Challenge_LIN_VIS_Positions_Syllable_1.instance != null)
        {
            Challenge_LIN_VIS_Positions_Syllable_1.instance.PlaySyllableSound(GetSylGroup());
        }
    }
}
