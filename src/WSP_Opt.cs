/*
 * A draggable answer card used in both phases. The five-argument Set configures a colored phase 1
 * card, and the four-argument Set configures a phase 2 option and sets second. The trigger
 * callbacks track what the card is over: a WSP_Box in phase 1, the collider's name in phase 2.
 * OnRelease turns that into OnDropCorrect or OnDropWrong on the challenge and destroys the card
 * after a correct drop.
 */
using UnityEngine;
using UnityEngine.UI;

public class WSP_Opt : MonoBehaviour
{
    public string id;
    public string gramarNumber;
    public Text[] uiText;
    WSP_Box box;
    bool second;
    string phraseId;

    #region Methods

    public void Set(string i, string gn, string w, Color32 col, int fSize)
    {
        id = i;
        gramarNumber = gn;
        foreach (Text t in uiText)
        {
            t.fontSize = fSize;
            t.text = w;
        }
        gameObject.GetComponent<Image>().color = col;
    }

    public void Set(string i, string w, float size, int fSize)
    {
        second = true;
        id = i;
        foreach (Text t in uiText)
        {
            t.fontSize = fSize;
            t.text = w;
        }
        gameObject.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(size * 1.2f, size * 0.6f);
    }

    public void SetColliders()
    {
        // The trigger is half the parent cell's size, for example 180×90 for a 360×180 cell.
        gameObject.GetComponent<BoxCollider2D>().size = (gameObject.transform.parent.GetComponent<RectTransform>().sizeDelta / 2);
    }

    public void OnPress()
    {
        Challenge_LIN_VIS_Words_Singular_Plural_1.instance.PlayAudio(id);
        // Moving the cell to the end of its parent draws the dragged card above its siblings.
        transform.parent.SetAsLastSibling();
    }

    public void OnRelease()
    {
        if (second)
        {
            if (!string.IsNullOrEmpty(phraseId))
            {
                // Correct only when the trigger it is over is the phrase object named after this
                // id.
                if(phraseId == id)
                {
                    Challenge_LIN_VIS_Words_Singular_Plural_1.instance.OnDropCorrect(id, gramarNumber);
                    Destroy(gameObject);
                }
                else
                {
                    Challenge_LIN_VIS_Words_Singular_Plural_1.instance.OnDropWrong(id, gramarNumber);
                }
            }
        }
        else
        {
            if (box != null)
            {
                // Bucket ids are "singular" or "plural", the same values a phase 1 card holds in
                // gramarNumber.
                if (box.id == gramarNumber)
                {
                    box.Animate();
                    Challenge_LIN_VIS_Words_Singular_Plural_1.instance.OnDropCorrect(id, gramarNumber);
                    Destroy(gameObject);
                }
                else
                {
                    Challenge_LIN_VIS_Words_Singular_Plural_1.instance.OnDropWrong(id, gramarNumber);
                }
            }
            // Releasing clears the bucket reference, so a later release counts only if the card
            // enters a bucket again.
            box = null;
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (second)
        {
            // Phase 2 remembers the name of whatever collider was last entered, until it is left.
            phraseId = col.name;
        }
        else
        {
            box = col.GetComponent<WSP_Box>();
            if (box != null)
            {
                box.SetAlpha(200);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (second && phraseId == col.name)
        {
            phraseId = null;
        }
        // This check runs in both phases. It restores the bucket's alpha and drops the reference
        // only when the bucket being left is the one that is held.
        WSP_Box exited = col.GetComponent<WSP_Box>();
        if (exited != null)
        {
            exited.SetAlpha(255);
            if (exited == box)
            {
                box = null;
            }
        }
    }
    #endregion
}
