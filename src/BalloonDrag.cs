/*
 * Lets the user drag a balloon with the mouse and fires UnityEvents on touch, drag and release.
 * OnMouseDown records the depth and grab offset that OnMouseDrag reuses. Example balloons ignore
 * touches, so they never drag.
 */
using UnityEngine;
using UnityEngine.Events;

public class BalloonDrag : MonoBehaviour
{
    public Camera _mainCamera;
    public bool isExample;
    [HideInInspector] public bool isChosenOne, isTouched;

    [Header("Events")]
    public UnityEvent OnTouched, OnDrag, OnReleased;

    [HideInInspector] public Vector3 initialPosition;

    // Start is called before the first frame update
    void Start()
    {
        if (_mainCamera == null)
        {
            _mainCamera = Camera.main;
        }   
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    Vector3 _screenPoint;
    Vector3 _offset;

    private void OnMouseDown()
    {
        if (isExample) return;
        OnTouched.Invoke();
        isTouched = true;
        // The balloon's screen depth is kept, so dragging moves it in a plane parallel to the
        // screen at its current distance. The offset keeps the grabbed point under the cursor
        // instead of snapping the balloon's centre to it.
        _screenPoint = _mainCamera.WorldToScreenPoint(this.gameObject.transform.position);
        _offset = this.gameObject.transform.position - _mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z));
    }

    public void OnMouseDrag()
    {
        if (!isTouched) return;
        Vector3 currentScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z);
        Vector3 currentPosition = Camera.main.ScreenToWorldPoint(currentScreenPoint) + _offset;
        transform.position = currentPosition;

        OnDrag.Invoke();
    }

    public void OnMouseUp()
    {
        OnReleased.Invoke();
    }

}
