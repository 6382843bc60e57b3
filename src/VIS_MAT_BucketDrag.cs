/*
 * Makes a colour bucket draggable for the colour-mixer challenge. Pressing plays the colour's
 * sound, raises the bucket above its siblings and makes it follow the mouse each frame. Releasing
 * hands the bucket to the main script's OnDropBucket. Trigger enter and exit set or clear the main
 * script's dropLocation. Frame, pointer and trigger handlers all do nothing once SetCompleted has
 * run or while blockInteraction is set.
 */
using UnityEngine;
using Colormix;
using UnityEngine.EventSystems;

public class VIS_MAT_BucketDrag : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    [HideInInspector]
    public ColorObject colorObj;
    private BoxCollider2D boxCollider2D;

    private Vector2 initialPosition;
    private bool completed = false;
    private RectTransform rectTransform;

    private bool dragging = false;

    Challenge_VIS_MAT_Color_Mixer mainScript;
    private void Awake() {
        // The singleton is read in Awake, so the main script's instance must already be set when
        // this component wakes.
        mainScript = Challenge_VIS_MAT_Color_Mixer.instance;
        boxCollider2D = GetComponent<BoxCollider2D>();
        rectTransform = GetComponent<RectTransform>();
    }

    public void Update() {
        if (completed) return;
        if (mainScript.blockInteraction) return;
        if (dragging) {
            transform.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        } else {
            // When the bucket is not being dragged it snaps back to initialPosition every frame,
            // so SetInitialPosition must be called after the bucket is laid out; otherwise it
            // returns to the zero position.
            transform.position = initialPosition;
        }
    }

    public void Init(ColorObject o, float b) {
        colorObj = o;
        // The collider is a square with side b.
        boxCollider2D.size = new Vector2(b, b);
    }

    public void SetInitialPosition() {
        initialPosition = transform.position;
    }

    public void OnPointerDown(PointerEventData e) {
        if (completed) return;
        if (mainScript.blockInteraction) return;
        mainScript.PlayColorSound(colorObj.GetColorName());
        // Moving the bucket last among its siblings draws it on top while it is dragged.
        transform.SetAsLastSibling();
        dragging = true;
    }

    public void OnPointerUp(PointerEventData e) {
        if (completed) return;
        if (mainScript.blockInteraction) return;
        dragging = false;
        mainScript.OnDropBucket(this);
    }

    public void SetCompleted() {
        // Disabling the collider stops any further trigger events for this bucket.
        boxCollider2D.enabled = false;
        completed = true;
    }

    public void OnTriggerEnter2D(Collider2D collision) {
        if (completed) return;
        if (mainScript.blockInteraction) return;
        mainScript.dropLocation = collision.transform;
    
    }

    void OnTriggerExit2D(Collider2D collision) {
        if (completed) return;
        if (mainScript.blockInteraction) return;
        mainScript.dropLocation = null;
    }
}
