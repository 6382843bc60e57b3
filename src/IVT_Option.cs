/*
 * A verb choice shown as a draggable card in levels one to three or as a tense button in level
 * four; it reports results to the challenge's static instance. While the card is dragged, trigger
 * events track which word view lies under it. On release, matching that word's id decides between
 * correct and wrong.
 */
using UnityEngine;
using UnityEngine.UI;

public class IVT_Option : MonoBehaviour
{
    string              id;

    public Text         text;

    RectTransform       rt;
    BoxCollider2D       bc2d;

    IVT_Word            ivt;

    /// <summary>
    /// Size and collider are set only on the first call. Width is estimated per character at
    /// blockSize / 5 each, with half that for i and l. With blockSize 300, write gives
    /// 60+60+30+60+60 = 270 wide by 150 tall.
    /// </summary>
    public void Set(string i, string word, float blockSize)
    {
        id              = i;
        text.text       = word;
        text.fontSize   = Mathf.RoundToInt(blockSize / 4.0f);
        if (rt == null)
        {
            float   width       = 0.0f;
            float   inc         = blockSize / 5.0f;
            foreach(char c in word)
            {
                if (c == 'i' || c == 'l')
                {
                    width += inc / 2.0f;
                    continue;
                }
                width += inc;
            }
            rt              = GetComponent<RectTransform>();
            rt.sizeDelta    = new Vector2(width, blockSize / 2.0f);
        }

        if (bc2d == null && rt)
        {
            bc2d = GetComponent<BoxCollider2D>();
            bc2d.size = rt.sizeDelta;
        }
    }

    public void SetColor(Color32 c)
    {
        GetComponent<Image>().color = c;
    }

    public void OnDrag()
    {
        Challenge_LIN_VIS_Identify_Verb_Tenses_1.instance.PlayWordAudio(id);
        // As the last sibling, the card draws above the other options.
        this.transform.SetAsLastSibling();
    }

    public void OnRelease()
    {
        // ivt is the word the option is over; it is cleared after each release so a later drop
        // counts only new contact.
        if (ivt != null)
        {
            // Only the blank word carries an id (see IVT_Word.Set), so a match means the right
            // form reached the blank. On success the blank shows the word and this card is
            // destroyed; a wrong drop leaves the card in play.
            if (ivt.id == id)
            {
                ivt.Complete(DataController.instance.GetTextNameCharacter(id));
                Challenge_LIN_VIS_Identify_Verb_Tenses_1.instance.OnDropCorrect(id, ivt.timeWord);
                Destroy(gameObject);
            }
            else
            {
                Challenge_LIN_VIS_Identify_Verb_Tenses_1.instance.OnDropWrong(id, ivt.timeWord);
            }
            ivt = null;
        }
    }

    /// <summary>
    /// Button path for level four: id is a lowercase tense name, compared with the current phrase's
    /// tense.
    /// </summary>
    public void OnButtonPress()
    {
        if (Challenge_LIN_VIS_Identify_Verb_Tenses_1.instance.currentPhrase.ttime.ToString().ToLower() == id)
            Challenge_LIN_VIS_Identify_Verb_Tenses_1.instance.OnDropCorrect(id, id);
        else
            Challenge_LIN_VIS_Identify_Verb_Tenses_1.instance.OnDropWrong(id, id);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Any collider entered replaces the target, which becomes null if that collider has no
        // IVT_Word.
        ivt = col.GetComponent<IVT_Word>();
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (ivt != null && col.GetComponent<IVT_Word>() == ivt)
            ivt = null;
    }
}
