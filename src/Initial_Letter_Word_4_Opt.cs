/*
 * Remembers the bucket collider a word card currently overlaps. Validate compares that bucket's
 * name with the card's own name: a match is reported to the challenge and the card is destroyed,
 * otherwise a wrong drop is reported and the card stays.
 */
using UnityEngine;

public class Initial_Letter_Word_4_Opt : MonoBehaviour
{
    Transform col;

    public void Validate()
    {
        if (col != null)
        {
            string text = transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text;

            if (col.name == transform.name)
            {
                Challenge_LIN_VIS_Association_Initial_Letter_Word_4.instance.OnDropCorrect(text);
                Destroy(gameObject);
            }
            else
            {
                Challenge_LIN_VIS_Association_Initial_Letter_Word_4.instance.OnDropWrong(text);
            }


            // Cleared so that a repeat Validate without a new overlap does nothing.
            col = null;
        }
    }

    /// <summary>
    /// Keeps only the most recent trigger; leaving that bucket clears it.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        col = collision.transform;
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (col == collision.transform)
            col = null;
    }
}
