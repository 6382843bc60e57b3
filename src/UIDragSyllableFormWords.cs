/*
 * Shows one draggable syllable in upper case, with its own audio clip played on click. It
 * remembers the last trigger collider tagged HIT it entered and forgets it on exit. CheckDrop
 * sends OnDrop to that object, such as an option slot, and then clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDragSyllableFormWords : MonoBehaviour {
	public Text[] textValue;
	public string value;
	UniversalDragNDrop m_universalDragNDrop;
	GameObject target;

	AudioSource m_audioSource;

	public void Set(string v, AudioClip clip, Vector2 colSize)
	{
		m_universalDragNDrop = GetComponent<UniversalDragNDrop>();

		m_audioSource = gameObject.AddComponent<AudioSource>();
		m_audioSource.playOnAwake = false;

		value = v.ToUpper();
		if(clip != null) m_audioSource.clip = clip;
		
		foreach (Text txt in textValue)
		{
			txt.text = value;

			txt.fontSize = Mathf.RoundToInt(colSize.x/2f);
			txt.horizontalOverflow = HorizontalWrapMode.Overflow;
			txt.verticalOverflow = VerticalWrapMode.Overflow;
		}
		// With a 210 cell the font is 105 and the collider 84 by 84, half the size of the slot's
		// collider.
		GetComponent<BoxCollider2D>().size = (colSize * 0.4f);
	}

	public void CheckDrop()
	{
		if (target != null) {
			target.SendMessage("OnDrop", this, SendMessageOptions.DontRequireReceiver);
		}
		target = null;
	}

	void OnTriggerEnter2D(Collider2D collision){
		if (collision.gameObject.CompareTag("HIT")) {
			target = collision.gameObject;
		}
	}

	void OnTriggerExit2D(Collider2D collision){
		if (collision.gameObject == target) {
			target = null;
		}
	}

	public void DisableDrag() { m_universalDragNDrop.enabled = false; }
	public void EnableDrag() { m_universalDragNDrop.enabled = true; target = null; }

	public void OnClick(){
		if(!m_audioSource.isPlaying) m_audioSource.Play();
	}
}
