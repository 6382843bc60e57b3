/*
 * Makes a word tile for syllable-sorting challenges. Set fills in its text, colour, collider, font
 * size and optional icon, and must run after Awake because it uses the cached components. While
 * the tile overlaps an object named "bucket", col and correct record that bucket and whether its
 * value fits the syllable count; leaving the bucket clears both. OnRelease then either animates
 * the tile into that bucket or reports a wrong drop. Presses and drop results go to whichever of
 * three challenge singletons exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class LIN_KIN_Classify_Words_Syllables_Word : MonoBehaviour {
    public Text uiText;
    public string id;   // Word id
    public int count;   // Syllable count
    #region Echo Visual Recognize Words by Number of Syllables
    public RectTransform rtWord;
    public Image iconImg;
    #endregion

    /// <summary>
    /// True only while the overlapped bucket matches; Set and leaving the bucket reset it.
    /// </summary>
    bool correct;
    /// <summary>
    /// Bucket the tile currently overlaps, or null when it overlaps none.
    /// </summary>
    Transform col;

    BoxCollider2D m_boxCollider2D;
    Image m_image;
    SylWord m_sw;
    RectTransform m_rectImage;
    void Awake()
    {
        m_boxCollider2D = GetComponent<BoxCollider2D>();
        m_image = GetComponent<Image>();

        if (iconImg != null)
        {
            // Only assigned when an icon is present, and Set uses it only under the same
            // condition.
            m_rectImage = iconImg.GetComponent<RectTransform>();
        }
    }
    /// <summary>
    /// Echo Classify Words Syllables
    /// </summary>
    public void Set(string i18, string t, int sylCount, float ySize, Color32 col, Sprite spr = null)
    {
        id = i18;
        uiText.text = t.ToLower();
        count = sylCount;
        correct = false;
        m_image.color = col;
        // The collider is a square of side ySize, so ySize 90 gives a 90x90 hit area.
        m_boxCollider2D.size = Vector2.one * ySize;

        // The font is a third of ySize, so ySize 90 gives size 30.
        uiText.fontSize = Mathf.RoundToInt(ySize / 3.0f);
        #region Echo Visual Recognize Words by Number of Syllables
        if (rtWord != null)
            rtWord.anchoredPosition = new Vector2(0, 0);

        if (spr != null && iconImg != null)
        {
            iconImg.sprite = spr;
            // The icon is 1.5 times ySize and raised by half of ySize, so ySize 90 gives 135x135
            // at y 45.
            m_rectImage.sizeDelta = new Vector2(ySize * 1.5f, ySize * 1.5f);
            m_rectImage.anchoredPosition = new Vector2(0, ySize / 2.0f);
        }
        #endregion
    }
    /// <summary>
    /// Echo Visual Read words F (SylWord)
    /// </summary>
    public void Set(SylWord sw, string i18, string t, int sylCount, float ySize, Color32 col)
    {
        m_sw = sw;
        // A null sprite leaves any icon unchanged; m_sw must be stored here because the Read Words
        // F challenge receives it on press and on drop.
        Set(i18, t, sylCount, ySize, col, null);
    }

    public void OnPress()
    {
        // Each active challenge plays the word; the Read Words F one gets m_sw, which is null
        // unless the SylWord overload of Set was used.
        if (Challenge_LIN_KIN_Classify_Words_Syllables_1.instance != null)
        { // Classify words by syllables
            Challenge_LIN_KIN_Classify_Words_Syllables_1.instance.PlayWordAudio(id);
        }
        if (Challenge_LIN_VIS_Read_Words_F_1.instance != null)
        { // Visual read words (F)
            Challenge_LIN_VIS_Read_Words_F_1.instance.PlayWordAudio(m_sw);
        }
        if (Challenge_LIN_VIS_Recognize_Words_Number_Syllables_1.instance != null)
        { // Visual recognize words by number of syllables
            Challenge_LIN_VIS_Recognize_Words_Number_Syllables_1.instance.PlayWordAudio(id);
        }

        // Move to last children 
        transform.SetAsLastSibling();
    }

    public void OnRelease()
    {
        // correct is set on entering a bucket and cleared on leaving it, so only a release over a
        // matching bucket counts as a correct drop into that bucket.
        if (correct)
        {
            // Over half a second the tile slides to the bucket and shrinks to nothing, while the
            // bucket pulses to 1.2 times its size and back.
            LeanTween.move(gameObject, col.transform.position, 0.5f).setEaseInSine();
            LeanTween.scale(gameObject, Vector2.zero, 0.5f);
            LeanTween.scale(col.gameObject, Vector2.one * 1.2f, 0.3f).setLoopPingPong(1).setEaseOutBounce();
            HandleMultiScript(id, true);
        }
        else
        {
            // A wrong drop is reported only when the tile is released over a bucket; a release
            // anywhere else reports nothing.
            if (col != null)
            {
                HandleMultiScript(id);
                col = null;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name == "bucket")
        {
            // The bucket is recorded even when it lacks the bucket component; in that case correct
            // is left as it was.
            col = collision.transform;
            LIN_KIN_Classify_Words_Syllables_Bucket lin = collision.gameObject.GetComponent<LIN_KIN_Classify_Words_Syllables_Bucket>();
            if (lin != null)
            {
                // In the recognize challenge the bucket must also match the current level's
                // target. For example, a 3-syllable word over a 3 bucket with a level target of 2
                // is wrong.
                if (Challenge_LIN_VIS_Recognize_Words_Number_Syllables_1.instance != null)
                {
                    // if plate's value is same as word's count then true, otherwise false.
                    if (count == lin.value && count == Challenge_LIN_VIS_Recognize_Words_Number_Syllables_1.instance.syllablesAmountTargetByLevel[Challenge_LIN_VIS_Recognize_Words_Number_Syllables_1.instance.currentLevel])
                    {
                        correct = true;
                    }
                    else
                    {
                        correct = false;
                    }
                }
                else
                {
                    // if plate's value is same as word's count then true, otherwise false.
                    if (count == lin.value)
                    {
                        correct = true;
                    }
                    else
                    {
                        correct = false;
                    }
                }
            }
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        // Only leaving the recorded bucket clears the state, so exits from other colliders are
        // ignored.
        if (col != null && collision.transform == col)
        {
            correct = false;
            col = null;
        }
    }

    /* ALL scripts handle here */
    void HandleMultiScript(string id, bool correct = false)
    {
        // Every challenge singleton that exists is notified, so more than one can receive the same
        // drop.
        if (correct)
        {
            if (Challenge_LIN_KIN_Classify_Words_Syllables_1.instance != null)
            {
                Challenge_LIN_KIN_Classify_Words_Syllables_1.instance.OnDropCorrect(id);
            }
            if (Challenge_LIN_VIS_Read_Words_F_1.instance != null)
            {
                Challenge_LIN_VIS_Read_Words_F_1.instance.OnDropCorrect(id, m_sw);
            }
            if (Challenge_LIN_VIS_Recognize_Words_Number_Syllables_1.instance != null)
            {
                Challenge_LIN_VIS_Recognize_Words_Number_Syllables_1.instance.OnDropCorrect(id);
            }
        }
        else
        {
            if (Challenge_LIN_KIN_Classify_Words_Syllables_1.instance != null)
            {
                Challenge_LIN_KIN_Classify_Words_Syllables_1.instance.OnDropWrong(id);
            }
            if (Challenge_LIN_VIS_Read_Words_F_1.instance != null)
            {
                Challenge_LIN_VIS_Read_Words_F_1.instance.OnDropWrong(id);
            }
            if (Challenge_LIN_VIS_Recognize_Words_Number_Syllables_1.instance != null)
            {
                Challenge_LIN_VIS_Recognize_Words_Number_Syllables_1.instance.OnDropWrong(id);
            }
        }
    }
}
