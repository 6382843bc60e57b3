/*
 * Set fills a pill's text, colour and collider; the trigger callbacks track which Text the pill
 * overlaps; and OnRelease checks the syllable against the Word, then reports to the challenge.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draggable syllable pill; it remembers the text it is touching and judges the drop on release.
/// </summary>
public class RWCL_Opt : MonoBehaviour
{
    Challenge_LIN_VIS_Read_Words_CL_1.Word word;
    string syllable;
    public Text[] uiText;
    Image uiImage;

    Text uiTextPhrase;
    public void Set(string syl, Challenge_LIN_VIS_Read_Words_CL_1.Word w, Vector2 pSize, int fSize, Color32 col)
    {
        word = w;
        syllable = syl.ToLower();
        uiImage = GetComponent<Image>();
        uiImage.color = col;
        foreach(Text t in uiText)
        {
            t.fontSize = fSize;
            t.text = syllable; 
        }

        GetComponent<BoxCollider2D>().size = pSize;
    }

    /// <summary>
    /// Plays the syllable's clip and moves the pill's parent last so it draws above its siblings.
    /// </summary>
    public void OnPress()
    {
        Challenge_LIN_VIS_Read_Words_CL_1.instance.PlayAudio(syllable);
        transform.parent.SetAsLastSibling();
    }

    /// <summary>
    /// A correct drop fills in the word and removes the pill. The reference is cleared either way,
    /// so the next release needs a fresh overlap.
    /// </summary>
    public void OnRelease()
    {
        if (uiTextPhrase != null)
        {
            if (word.IsCorrect(syllable))
            {
                uiTextPhrase.text = word.GetWordComplete();
                Challenge_LIN_VIS_Read_Words_CL_1.instance.OnDropCorrect(syllable);
                Destroy(gameObject);
            }
            else
            {
                Challenge_LIN_VIS_Read_Words_CL_1.instance.OnDropWrong(syllable);
            }
        }
        uiTextPhrase = null;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Holds null if the collider has no Text.
        uiTextPhrase = col.GetComponent<Text>();
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        // Clears only when leaving the same Text, so exiting another collider keeps the current
        // target.
        if (uiTextPhrase != null && col.GetComponent<Text>() == uiTextPhrase)
            uiTextPhrase = null;
    }
}
