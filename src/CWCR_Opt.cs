/*
 * Makes a draggable word card that, when released over a phrase whose id matches its own, marks
 * itself correct, fills in the phrase, tells the challenge and destroys itself; any other phrase
 * reports a wrong drop. Trigger enter and exit events track which phrase is under the card between
 * press and release.
 */
using UnityEngine;
using UnityEngine.UI;

public class CWCR_Opt : MonoBehaviour {

    public string id;
    public Image uiImage;
    public Text[] uiText;
    public GameObject checkmark;

    private RectTransform m_drag_rt;
    private RectTransform m_card_rt;
    private BoxCollider2D m_bc2d;

    /// <summary>
    /// Phrase the card's collider currently overlaps. Trigger enter sets it, exit from that same
    /// phrase clears it, and every release clears it.
    /// </summary>
    private CWCR_Phrase cwcr_p;

    public void Set(string i, string t, Sprite spr, float size, int fSize)
	{
        id = i;

		uiImage.sprite = spr;

		foreach(Text ut in uiText)
		{
			ut.fontSize = fSize;
			ut.text = t;
		}

        // The 1.4 factor matches the option prefab size the challenge sets (blockSize * 1.4). For
        // example, blockSize 200 gives a 280x280 image and a 280x70 drag strip.
        size *= 1.4f;  

		m_card_rt = uiImage.GetComponent<RectTransform>();
        m_card_rt.sizeDelta = new Vector2(size, size);

        // The drag handle is the parent's RectTransform, a strip a quarter as tall as the card,
        // and the collider takes the same size.
        m_drag_rt = gameObject.transform.parent.GetComponent<RectTransform>();
        m_drag_rt.sizeDelta = new Vector2(size, size / 4f);
        m_bc2d = gameObject.GetComponent<BoxCollider2D>();
        m_bc2d.size = m_drag_rt.sizeDelta;

        checkmark.SetActive(false);
	}

    public void OnPress()
    {
        Challenge_LIN_VIS_Complete_Word_CR_1.instance.PlayAudio(id);
    }

    public void OnRelease()
    {
        // Releasing with no phrase under the card only clears the reference.
        if (cwcr_p != null)
        {
            if (cwcr_p.id == id)
            {
                checkmark.SetActive(true);
                cwcr_p.Complete();
                Challenge_LIN_VIS_Complete_Word_CR_1.instance.OnDropCorrect(id, cwcr_p.idPhrase);
                Destroy(gameObject);
            }
            else
            {
                Challenge_LIN_VIS_Complete_Word_CR_1.instance.OnDropWrong(id);
            }
        }
        cwcr_p = null;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Any entering collider overwrites the tracked phrase, and one without CWCR_Phrase sets it
        // to null. Over two phrases, the last one entered wins.
        cwcr_p = col.GetComponent<CWCR_Phrase>();
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        // Only leaving the tracked phrase clears it, so leaving an earlier phrase does not drop
        // the current one.
        if (cwcr_p != null && col.GetComponent<CWCR_Phrase>() == cwcr_p)
        {
            cwcr_p = null;
        }
    }

}
