/*
 * Drives one draggable answer piece in a syllable-matching challenge. Set stores the text, hint
 * colour and whether the piece is the correct answer, then schedules a short delayed step that
 * records the piece's home position and sizes its collider and font from the laid-out rect. While
 * the interactable flag is on, dragging moves the piece by pointer deltas, and trigger events keep
 * correctAndDropped current. On release the piece snaps home and reports right or wrong to the
 * challenge singleton; a right answer also destroys the piece. ShowHint is separate: it tints the
 * text, optionally plays a clip, then turns the text black again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Manipulation_Integration_Syllabic_DragPiece : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerDownHandler {
    public Color32                                     color;
    public Text                                        uiText;
    public string                                      str;
    AudioSource                                        m_audioSource;
    public bool                                        interactable;
    public bool                                        correctOption;
    public bool                                        correctAndDropped;
    RectTransform                                      m_rect;
    BoxCollider2D                                      m_boxc;
    Vector2                                            lastMousePosition;
    Vector2                                            initialPosition;

    void Awake() {
        m_audioSource    = GetComponent<AudioSource>();
        m_rect           = GetComponent<RectTransform>();
        m_boxc           = GetComponent<BoxCollider2D>();
    }
    public void Set(string _str, Color _color, bool _correct = false) {
        str            = _str;
        color          = _color;
        uiText.text    = StringUtils.UCFirst(str.ToLower());
        correctOption  = _correct;
        // InitDelayed reads the rect's position and size, so it runs 0.1 s after Set through
        // Invoke rather than at once; each call to Set schedules another run.
        Invoke("InitDelayed", 0.1f);
    }
    void InitDelayed() {
        // This is the position OnEndDrag snaps the piece back to after every drag, whatever the
        // outcome.
        initialPosition   = m_rect.position;
        m_boxc.size       = new Vector2(m_rect.rect.width, m_rect.rect.height);
        // Font size is half the rect width, so a width of 120 gives size 60.
        uiText.fontSize   = Mathf.RoundToInt(m_rect.rect.width / 2f);
    }
    public void ShowHint(VFS soundVfs = null) {
        StartCoroutine(ShowHintCR(soundVfs));
    }
    IEnumerator ShowHintCR(VFS soundVfs) {
        // The hint lasts for the clip's length when a clip is found for str, and 3 seconds
        // otherwise.
        float delay = 3;
        uiText.color = color;
        if(soundVfs != null) {
            AudioClip audioClip = soundVfs.Get<AudioClip>(str, true);
            if (audioClip) {
                m_audioSource.clip = audioClip;
                m_audioSource.Play();
                yield return new WaitForSeconds(m_audioSource.clip.length);
            }
            else
                yield return new WaitForSeconds(delay);
        }
        else
            yield return new WaitForSeconds(delay);
        uiText.color = Color.black;
    }
    public void OnPointerDown(PointerEventData eventData) {
        if(!interactable)
            return;
        // Grows to 1.1 and shrinks back once through a single ping-pong loop; OnEndDrag also
        // forces the scale back to one.
        LeanTween.scale(gameObject, Vector2.one * 1.1f, 0.3f).setLoopPingPong(1);
    }
    public void OnBeginDrag(PointerEventData eventData) {
        if(!interactable)
            return;
        // Storing the start point lets OnDrag move the piece by deltas, so the piece doesn't jump
        // to centre on the pointer.
        lastMousePosition = eventData.position;
        // Moving the piece to the end of its parent's children draws it above its siblings while
        // dragged.
        transform.SetAsLastSibling();
    }
    public void OnDrag(PointerEventData eventData) {
        if(!interactable)
            return;
        Vector2 mousePosition = eventData.position;
        // For a pointer moving from (100,200) to (110,195), diff is (10,-5) and the rect shifts by
        // that amount.
        Vector2 diff          = mousePosition - lastMousePosition;
        Vector3 newPos        = m_rect.position + new Vector3(diff.x, diff.y, transform.position.z);
        m_rect.position       = newPos;
        lastMousePosition     = mousePosition;
    }
    public void OnEndDrag(PointerEventData eventData) {
        if(!interactable)
            return;
        gameObject.transform.localScale = Vector3.one;
        m_rect.position                 = initialPosition;
        // if the option draged is the correct option and one of the sylables boxes
        if(correctAndDropped) {
            // The flag reflects the last trigger events before release; the piece is destroyed
            // only after the right answer is reported.
            Challenge_LIN_VIS_Manipulation_Integration_Syllabic_1.instance.OptionRight();
            Destroy(gameObject);
        }
        else
            Challenge_LIN_VIS_Manipulation_Integration_Syllabic_1.instance.OptionWrong();
    }
    /// <summary>
    /// Each entry overwrites the flag, so a correct piece that enters any other collider loses it,
    /// and a wrong piece never sets it; the name must match exactly.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col) {
        if(!interactable)
            return;
        // check if the piece dropped is the correct one
        if(correctOption && col.transform.name == "DropDashed")
            correctAndDropped = true;
        else
            correctAndDropped = false;
    }
    /// <summary>
    /// Unlike entry, exit is handled even when the piece isn't interactable.
    /// </summary>
    void OnTriggerExit2D(Collider2D col) {
        // leaving the drop box means the piece is no longer dropped on it
        if(col.transform.name == "DropDashed")
            correctAndDropped = false;
    }
}
