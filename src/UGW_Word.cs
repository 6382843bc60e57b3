/*
 * A draggable word card. Its trigger records which bin it overlaps, and OnDrop compares that bin's
 * gender with the card's own gender. A match reports success, pulses the bin and hides the card;
 * any other bin reports a miss.
 */
using UnityEngine;
using UnityEngine.UI;

public class UGW_Word : MonoBehaviour
{
    public string id;
    public Text uiText;
    private string gender;
    private GameObject bucket;

    public void Set(string i, string word, string g, Color32 col, int fsize)
    {
        id = i;
        gender = g;

        gameObject.GetComponent<Image>().color = col;
        uiText.text = word;
        uiText.fontSize = fsize;

        // Half a blockSize square, so the card must sit well inside a bin's trigger to register.
        gameObject.GetComponent<BoxCollider2D>().size = Vector2.one * (Challenge_LIN_VIS_Use_Gender_Words_1.instance.blockSize / 2);
    }

    public void OnDrag()
	{
		// Moving the card last among its siblings makes it draw above the other cards while
		// dragged.
		transform.SetAsLastSibling();
        Challenge_LIN_VIS_Use_Gender_Words_1.instance.PlayWordAudio(id);
    }

	public void OnDrop()
	{
		// recipient holds the bin this card is over; it is cleared on exit, so a drop away from a
		// bin is ignored.
		if (recipient == gender)
        {
			Challenge_LIN_VIS_Use_Gender_Words_1.instance.OnDropCorrect(id, gender);
			// Scales the bin to 1.1 and back once as feedback.
			LeanTween.scale(bucket, Vector2.one * 1.1f, 0.3f).setEaseOutBounce().setLoopPingPong(1);
			gameObject.SetActive(false);
		}
		else if(recipient != "")
			Challenge_LIN_VIS_Use_Gender_Words_1.instance.OnDropWrong(id, gender);
		recipient = "";
    }

    void OnTriggerEnter2D(Collider2D c)
	{
		UGW_Bucket g = c.GetComponent<UGW_Bucket>();
		if (g != null)
        {
			bucket = g.gameObject;
			recipient = g.gender;
		}
    }

    void OnTriggerExit2D(Collider2D c)
	{
		UGW_Bucket g = c.GetComponent<UGW_Bucket>();
		// Clears only when leaving the bin last entered. Sliding from one bin into an overlapping
		// one therefore keeps the new bin.
		if (g != null && g.gameObject == bucket)
			recipient = "";
    }

    private string recipient = "";
}
