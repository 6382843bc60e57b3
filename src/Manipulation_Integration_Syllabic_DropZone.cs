/*
 * Manages the dashed target box that shows the correct word. Awake caches components and, through
 * Init, captures the border and background colours that Set later restores. Set clears the
 * completion visuals, returns the box to its saved position and makes it square. One second later
 * it fits the collider to the rect and saves the position the first time only. Complete tints the
 * text and pops in the checkmark after a delay, while Clear switches to a transparent image with a
 * black border and a white background.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Manipulation_Integration_Syllabic_DropZone : MonoBehaviour {
    public Text                         uiText;
    public GameObject                   uiWordBox;
    public GameObject                   uiCheckmark;
    RectTransform                       m_rect;
    BoxCollider2D                       m_boxc;
    Color32                             color;
    Image                               m_image;
    public Image                        imageBorder;
    public Image                        imageBG;
    Color32                             imageBorderInitialColor;
    Color32                             imageBGinitialColor;
    Vector3                             initialPosition;
    bool                                initialPositionSaved;

    void Awake() {
        m_rect        = GetComponent<RectTransform>();
        m_boxc        = GetComponent<BoxCollider2D>();
        m_image       = GetComponent<Image>();
        Init();
    }
    /// <summary>
    /// Set restores the colours captured here, so calling Init after Clear would capture the
    /// cleared colours instead.
    /// </summary>
    public void Init() {
        imageBorderInitialColor   = imageBorder.color;
        imageBGinitialColor       = imageBG.color;
    }
    public void Set(string correct, Color _color, float size) {
        uiText.text   = "";
        uiWordBox.SetActive(false);    // hides img bg
        uiCheckmark.SetActive(false);  // hides checkmark
        uiText.text      = StringUtils.UCFirst(correct.ToLower());
        color            = _color;
        m_image.color    = imageBGinitialColor;
        imageBorder.color = imageBorderInitialColor;
        imageBG.color     = imageBGinitialColor;
        // No position has been saved until the first delayed step runs, so the first Set leaves
        // the box where it is.
        if(initialPositionSaved)
            transform.position = initialPosition;
        // The box is square, so a size of 150 gives 150 by 150.
        m_rect.sizeDelta = new Vector2(size, size);
        Invoke("InitDelayed", 1);
    }
    void InitDelayed() {
        m_boxc.size   = new Vector2(m_rect.rect.width, m_rect.rect.height);
        // Only the first layout is saved, so later calls to Set return the box to that spot.
        if(!initialPositionSaved) {
            initialPosition      = transform.position;
            initialPositionSaved = true;
        }
    }
    public void Complete() {
        uiText.color      = color;
        StartCoroutine(CompleteCR());
    }
    /// <summary>
    /// The word box appears at once, and the checkmark follows one second later, growing from zero
    /// to full scale over half a second.
    /// </summary>
    IEnumerator CompleteCR() {
        uiWordBox.SetActive(true);
        yield return new WaitForSeconds(1);
        uiCheckmark.transform.localScale = Vector2.zero;
        uiCheckmark.SetActive(true);
        LeanTween.scale(uiCheckmark, Vector2.one, 0.5f).setEaseInOutSine();
    }
    public void Clear() {
        m_image.color     = new Color32(0, 0, 0, 0);
        imageBorder.color = Color.black;
        imageBG.color     = Color.white;
        uiText.color      = color;
        uiCheckmark.SetActive(false);
    }
}
