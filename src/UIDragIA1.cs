/*
 * Draggable word token that remembers the last collider tagged HIT it entered and, on CheckDrop,
 * sends OnDrop with itself to it, which is how UIOptionaIA1 and UIPhraseTextDrop receive drops.
 * Set has to run before the other methods, because it fetches the drag component and adds the
 * AudioSource they use.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static ChallengeController;
using static DataController;

public class UIDragIA1 : MonoBehaviour
{
  public Text[]      textValue;
  public string      value;
  private UniversalDragNDrop m_universalDragNDrop;
  private GameObject         target;
  private AudioSource        m_audioSource;

  public void Set(string v, AudioClip clip, Vector2 colSize, int fontSize, Color32 color, bool capitalize = true)
  {
    m_universalDragNDrop = this.GetComponent<UniversalDragNDrop>();
    m_audioSource        = this.gameObject.AddComponent<AudioSource>();
    m_audioSource.playOnAwake = false;

    value = v.ToLower();

    if (clip != null)
    {
      m_audioSource.clip = clip;
    }
    for (int i = 0; i < textValue.Length; i++)
    {
      var t = textValue[i];
      t.text      = capitalize ? value.UCFirst() : value.ToLower() ;
      t.fontSize = fontSize;
    }

    // The collider is 80% of colSize, so a 100x50 size gives an 80x40 hit box.
    this.GetComponent<BoxCollider2D>().size = colSize * 0.8f;

    this.GetComponent<Image>().color = color;
  }

  public void CheckDrop()
  {
    // Receivers without an OnDrop method are ignored instead of raising an error.
    if(target != null) target.SendMessage("OnDrop", this, SendMessageOptions.DontRequireReceiver);

    target = null;
  }

  private void OnTriggerEnter2D(Collider2D collision)
  {
    if (collision.CompareTag("HIT"))
    {
      target = (collision.gameObject);
    }
  }

  private void OnTriggerExit2D(Collider2D collision)
  {
    // Leaving any HIT collider clears the target, even if a different one was entered afterwards.
    if (collision.CompareTag("HIT"))
    {
      target = null;
    }
  }

  public void DisableDrag()
  {
    m_universalDragNDrop.enabled = false;
  }

  public void EnableDrag()
  {
    m_universalDragNDrop.enabled = true;
    target                       = null;
  }

  public void OnClick()
  {
    this.transform.parent.SetAsLastSibling();
    if (!m_audioSource.isPlaying)
    {
      m_audioSource.Play();
    }
  }
}
