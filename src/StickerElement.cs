/*
 * Sticker image on a drawing canvas that the user can drag, erase with a tap in eraser mode, or
 * set bouncing around the canvas. Pointer events switch dragging on and off. Update either runs
 * the bounce for six seconds after dvdMode is set, or follows the pointer while dragging and keeps
 * the uniform scale between minSize and maxSize. The shared Challenge_VIS_NAT_Stickers_Histories_1
 * instance supplies the modes, canvas size, sounds and the glow shown under a dragged sticker.
 */
using Lean.Touch;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StickerElement : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    public bool dvdMode = false;
    public bool dvdModeX = false;
    public bool dvdModeY = false;

    private LeanSelectable m_leanSelectable;
    private bool dragging;
    private Image m_image;
    private Outline m_outline;
    private Challenge_VIS_NAT_Stickers_Histories_1 mainScript;
    private RectTransform m_rect;
    private float x;
    private float y;
    private bool isDvdMoving = false;
    private float dvdMoveTime = 0;
    private float xVel;
    private float yVel;
    private float speed;

    private float minSize = .2f;
    private float maxSize = 3.5f;

    void Awake() {
        // Taken once here, so a later change of the static instance is not seen by this sticker.
        this.mainScript = Challenge_VIS_NAT_Stickers_Histories_1.instance;
        this.m_leanSelectable = GetComponent<LeanSelectable>();
        this.m_image = GetComponent<Image>();
        this.m_outline = GetComponent<Outline>();
        this.m_rect = GetComponent<RectTransform>();

        // Keeps the clamp range non-empty; with equal sizes the two scale checks would flip the
        // scale every frame.
        if (this.maxSize <= this.minSize) {
            this.maxSize = this.minSize + 1;
        }
    }

    void Start() {
        this.m_outline.enabled = false;
        // Range(0, 100) returns 0..99, so 49 of 100 results give +1 and 51 give -1.
        this.xVel = (Random.Range(0, 100) > 50 ? 1 : -1);
        this.yVel = (Random.Range(0, 100) > 50 ? 1 : -1);
        // Uses the integer overload: 70 to 129 units per second.
        this.speed = Random.Range(70, 130);
    }

    public void OnPointerDown(PointerEventData e) {
        if (mainScript.drawer.drawingCanvas.eraserMode) {
            // Eraser mode takes priority: the sticker leaves the pool and is hidden, whatever
            // stickerMode is.
            this.mainScript.RemoveStickerFromPool(this.m_image);
            this.gameObject.SetActive(false);
            return;
        }

        if (!mainScript.stickerMode) {
            return;
        }

        this.xVel = (Random.Range(0, 100) > 50 ? 1 : -1);
        this.yVel = (Random.Range(0, 100) > 50 ? 1 : -1);
        this.m_outline.enabled = true;
        this.dragging = true;
        // The last sibling is drawn on top of the others in the UI.
        this.transform.SetAsLastSibling();
        this.m_leanSelectable.IsSelected = true;
        this.m_image.color = new Color32(255, 255, 255, 200);

        mainScript.PlayOpenSound();
    }

    public void OnPointerUp(PointerEventData e) {
        this.m_outline.enabled = false;
        this.dragging = false;
        this.m_leanSelectable.IsSelected = false;
        this.m_image.color = Color.white;

        mainScript.PlayCloseSound();

        mainScript.sticketGlow.SetActive(false);
    }

    public void SetSpeed(float s) {
        this.speed = s;
    }

    public void Update() {
        if (this.dvdMode) {
            if (!this.isDvdMoving) {
                // The first dvd frame only sets the end time; movement starts on the next frame.
                this.dvdMoveTime = Time.time + 6;
                this.isDvdMoving = true;
            } else {
                var W = this.mainScript.widthCanvas / 2;
                var X = W * -1;
                var H = this.mainScript.heightCanvas / 2;
                var Y = H * -1;

                // Flips direction once the anchored position passes half the canvas size on either
                // side.
                if (this.m_rect.anchoredPosition.x < X) {
                    this.xVel = 1;
                } else if (this.m_rect.anchoredPosition.x > W) {
                    this.xVel = -1;
                }

                if (this.m_rect.anchoredPosition.y < Y) {
                    this.yVel = 1;
                } else if (this.m_rect.anchoredPosition.y > H) {
                    this.yVel = -1;
                }

                this.xVel = (this.dvdModeX) ? this.xVel : 0;
                this.yVel = (this.dvdModeY) ? this.yVel : 0;

                // Example: speed 100 at 50 fps moves 2 units per frame on each enabled axis.
                this.m_rect.anchoredPosition += new Vector2(this.xVel, this.yVel) * Time.deltaTime * this.speed;
            }

            if (Time.time > this.dvdMoveTime) {
                this.dvdMode = false;
                this.isDvdMoving = false;
            }
        } else {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
                // No touch, or several touches, skips dragging and the scale clamp for this frame.
                if (Input.touchCount == 0 || Input.touchCount > 1) {
                    return;
                }
                this.x = Input.GetTouch(0).position.x;
                this.y = Input.GetTouch(0).position.y;
            } else {
                this.x = Input.mousePosition.x;
                this.y = Input.mousePosition.y;

                if (Input.GetMouseButton(0) && Input.GetKey(KeyCode.LeftControl)) {
                    return;
                }
            }

            if (this.dragging) {
                this.transform.position = new Vector2(this.x, this.y);
                this.mainScript.sticketGlow.SetActive(true);
                this.mainScript.sticketGlow.transform.position = this.transform.position;
            }

            // Only x scale is checked, and the reset is uniform: 3.6 with maxSize 3.5 becomes 3.4
            // on all axes.
            if (this.transform.localScale.x > Vector3.one.x * this.maxSize) {
                this.transform.localScale = Vector3.one * (this.maxSize - .1f);
            } else if (this.transform.localScale.x < this.minSize) {
                this.transform.localScale = Vector3.one * (this.minSize + .1f);
            }
        }
    }
}
