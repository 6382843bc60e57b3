/*
 * Draggable word card. Set fills it from the word table, trigger events track which bucket it is
 * over and whether dropping there would be correct, and OnRelease reports the result to the
 * challenge instance. A drop counts as correct only when the card's type equals the bucket's and
 * the bucket's type is the round's currentType.
 */
using UnityEngine;
using UnityEngine.UI;

public class SSR2_Word : MonoBehaviour {
    public Text uiText;
    public string id;
    public int count;
    public RectTransform rtWord;
	public Challenge_LIN_VIS_Recognize_Strong_Soft_R_2.Bucket.rType rType;

	bool correct;

    Transform col;
    BoxCollider2D m_boxCollider2D;
    Image m_image;

    void Awake()
    {
		m_boxCollider2D = GetComponent<BoxCollider2D>();
		m_image = GetComponent<Image>();
        foreach (Transform child in transform){
            if (child.GetComponent<Text>() != null)
            {
                uiText = child.GetComponent<Text>();
                return;
            }
        }
    }

	/// <summary>
	/// t must be at least one character long, since Substring(0, 1) throws on an empty string; its
	/// first letter is upper-cased. The collider is a square of the row height, and the font is a
	/// third of it, e.g. 100 gives 33.
	/// </summary>
	public void Set(string i18, Challenge_LIN_VIS_Recognize_Strong_Soft_R_2.Bucket.rType r, string t, float ySize, Color32 col, Sprite spr = null)
    {
		id = i18;
		rType = r;
        uiText.text = t.Substring(0, 1).ToUpper() + t.Substring(1);

		correct = false;
        m_image.color = col;
		m_boxCollider2D.size = Vector2.one * ySize;
        uiText.fontSize = Mathf.RoundToInt(ySize/3);
        if (rtWord != null)
        {
            rtWord.anchoredPosition = new Vector2(0, 0);
        }
    }

    public void OnPress()
    {
        if (Challenge_LIN_VIS_Recognize_Strong_Soft_R_2.instance != null)
        {
            Challenge_LIN_VIS_Recognize_Strong_Soft_R_2.instance.PlayWordAudio(id);
        }

        // Moving the card to the last sibling draws it above the other cards while it is dragged.
        transform.SetAsLastSibling();
    }

	/// <summary>
	/// Releasing away from any bucket reports nothing. A correct release tweens the card into the
	/// bucket and shrinks it to zero while the bucket pulses to 1.2 and back.
	/// </summary>
	public void OnRelease() 
	{
		if (correct)
		{
			LeanTween.move(gameObject, col.transform.position, 0.5f).setEaseInSine();
			LeanTween.scale(gameObject, Vector2.zero, 0.5f);
			LeanTween.scale(col.gameObject, Vector2.one * 1.2f, 0.3f).setLoopPingPong(1).setEaseOutBounce();

			Challenge_LIN_VIS_Recognize_Strong_Soft_R_2.instance.OnDropCorrect (id, rType);
		}
		else if(col!=null)
		{
			Challenge_LIN_VIS_Recognize_Strong_Soft_R_2.instance.OnDropWrong (id, rType);
			col = null;
		}
	}

	void OnTriggerEnter2D(Collider2D collision) 
	{
		if (collision.name == "bucket") 
		{
			col = collision.transform;
			SSR2_Bucket bucket = collision.GetComponent<SSR2_Bucket> ();
			if (bucket != null) {
				if (rType == bucket.value && bucket.value == Challenge_LIN_VIS_Recognize_Strong_Soft_R_2.instance.currentType) {
					correct = true;
				} else {
					correct = false;
				}
			}
		}
	}

	void OnTriggerExit2D(Collider2D collision) 
	{
		// Only leaving the tracked bucket clears the state, so exiting another overlapping
		// collider does not cancel the pending drop.
		if (collision.transform == col)
		{
			col = null;
			correct = false;
		}
	}
}
