/*
 * Lets the user drag an object through cameraUI3D, snaps it back to its start on release and uses
 * a 2D point raycast to test whether it was dropped on triggerObject. A press plays audioManager's
 * clip at audioIndex. A first drop on the target fires onCollideWithTarget, plays fxSounds entry 0
 * and disables both this component and its BoxCollider2D. Any other drop plays entry 1.
 * SetToInitialPosition blocks further dragging and reruns the release logic.
 */
using UnityEngine;
using UnityEngine.Events;

public class DragMeshObject : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    private Vector3 _initPos;
    public GameObject triggerObject;
    public UnityEvent onCollideWithTarget;
    public AudioManager audioManager;
    public int audioIndex;
    private BoxCollider2D _collider;
    public UnityEvent onStartDrag;
    public UnityEvent onEndDrag;
    public float rayDistance;
    public Camera cameraUI3D;
    public AudioManager fxSounds;
    bool canmove = true;
    bool eventInvoked;

    private void Start()
    {
        _initPos = transform.localPosition;
        _collider = GetComponent<BoxCollider2D>();
    }

    void OnMouseDown()
    {
        // Keeping the object's screen depth in screenPoint.z maps later mouse positions onto the
        // same depth plane. The offset preserves where on the object it was grabbed.
        screenPoint = cameraUI3D.WorldToScreenPoint(gameObject.transform.position);
        offset = gameObject.transform.position - cameraUI3D.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

        audioManager.PlayAudio(audioIndex);

        onStartDrag?.Invoke();
    }

    void OnMouseDrag()
    {
        if (canmove == true)
        {
            Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

            Vector3 curPosition = cameraUI3D.ScreenToWorldPoint(curScreenPoint) + offset;
            transform.position = curPosition;
        }

    }

    void OnMouseUp()
    {
        // The object is snapped back before the raycast, so unless it was dropped near its start
        // its own collider is no longer under the cursor.
        transform.localPosition = _initPos;
        Vector2 mousePos2D = cameraUI3D.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        // A zero direction makes the cast test only what lies at the cursor point.
        RaycastHit2D hit = Physics2D.Raycast(mousePos2D, Vector2.zero, rayDistance);

        // eventInvoked lets the target event fire once. A direct call through SetToInitialPosition
        // still runs this method even though the component is disabled.
        if (eventInvoked == false)
        {
            if (hit)
            {
                if (hit.transform.gameObject == triggerObject)
                {
                    onCollideWithTarget.Invoke();
                    eventInvoked = true;
                    this.enabled = false;
                    _collider.enabled = false;

                    fxSounds.PlayAudio(0);
                }
                else
                {
                    fxSounds.PlayAudio(1);
                }
            }
            else
            {
                fxSounds.PlayAudio(1);
            }
        }

        onEndDrag?.Invoke();
    }

    public void SetToInitialPosition ()
    {
        // Nothing here sets canmove back to true, so dragging stays blocked afterwards.
        canmove = false;
        OnMouseUp();
    }
}
