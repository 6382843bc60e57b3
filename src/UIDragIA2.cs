/*
 * Drives one draggable option tile. Set labels the tile with an option and gives it a sound and a
 * colour. The trigger callbacks remember which HIT-tagged collider the tile is over, and CheckDrop
 * sends OnDrop with this tile to it. Set must run before EnableDrag, DisableDrag or OnClick, since
 * it fetches the drag component they use; dragging starts disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDragIA2 : MonoBehaviour {
	public Text[] textValue;
	public Challenge_LIN_VIS_Complete_Word_1.Group value;
	private UniversalDragNDrop m_universalDragNDrop;
	private GameObject target;
	private AudioSource m_audioSource;
	public string textString;
	public void Set(Challenge_LIN_VIS_Complete_Word_1.Group g, AudioClip clip, Vector2 colSize, int fontSize, Color32 color) {
		m_universalDragNDrop = GetComponent<UniversalDragNDrop>();
		m_audioSource = gameObject.AddComponent<AudioSource>();
		m_audioSource.playOnAwake = false;

		value = g;
		if (clip != null) {
			m_audioSource.clip = clip;
		}
		textString = value.ToString().ToLower();
		// GUUE and GUUI are shown with the diaeresis; other options show the lowercased name, e.g.
		// GUE shows "gue".
		switch (value) {
			case Challenge_LIN_VIS_Complete_Word_1.Group.GUUE: textString = "güe"; break;
			case Challenge_LIN_VIS_Complete_Word_1.Group.GUUI: textString = "güi"; break;
			default: break;
		}
		foreach(Text current in textValue) {
			current.text = textString;
			current.fontSize = fontSize;
		}
		GetComponent<BoxCollider2D>().size = colSize * .8f;
		GetComponent<Image>().color = color;
		DisableDrag();
	}

	public void SetText(string t)
	{
		textString = t; 
		foreach(Text current in textValue) {
			current.text = textString.ToLower();
		}
	}
	
	
	/// <summary>
	/// The target is cleared after sending, so each drop is reported once.
	/// </summary>
	public void CheckDrop()
    {
		if(target != null)
        {
			target.SendMessage("OnDrop", this, SendMessageOptions.DontRequireReceiver);
		}
		target = null;
	}
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("HIT"))
        {
			target = collision.gameObject;
		}
	}
	void OnTriggerExit2D(Collider2D collision)
    {
		if (collision.CompareTag("HIT"))
		{
			target=null;
		}
	}
	public void DisableDrag() {
        m_universalDragNDrop.enabled = false;
	}

	public void EnableDrag()
	{
        m_universalDragNDrop.enabled = true;
		m_universalDragNDrop.SetInitialPosition();
		target = null;
	}

	public void OnClick() {
        if(!m_universalDragNDrop.enabled) return;

        // Moving the parent last among its siblings draws this tile above the others.
        transform.parent.SetAsLastSibling();
        if (!m_audioSource.isPlaying) {
            m_audioSource.Play();
        }
    }
}
