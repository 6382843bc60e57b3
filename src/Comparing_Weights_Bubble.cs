/*
 * A draggable bubble that stands for one ScaleObject. While not dragged, it drifts between random
 * points near where it started. A drag moves it with the pointer at a fixed distance from the
 * camera. If it hits another bubble, or is released without being placed, it tweens back to its
 * local origin. When it hits the object named "robot", its parent transform moves onto the robot
 * and snaps to the scale position, the challenge is told, and the bubble is destroyed. All input
 * is ignored while the challenge is scaling or has interaction disabled.
 */
using UnityEngine;

public class Comparing_Weights_Bubble : MonoBehaviour
{
    public GameObject bubbleAnimate;

    public Transform transformParent;
    public ScaleObject scaleObject;

    private bool canDrag = true;
    private Vector3 initialPosition;
    private Vector3 StartPosition;
    private Vector3 RandomPos;
    private bool dragging = false;
    private float distance;

    private bool placedOnScale = false;
    private float t = 0;

    private GameObject objSelected;

    public void Set(ScaleObject obj)
    {
        // The size is value / 12 times scaleThreshold. For example, a value of 6 with a threshold
        // of 1 gives half scale.
        float scaleValue = (obj.value * 100f / 12f) / 100f;
        scaleObject = obj;
        transformParent.localScale = Vector3.one * scaleValue * obj.scaleThreshold;
        // Other bubbles recognise this one in collisions by this name.
        gameObject.name = "bubble";
        initialPosition = transform.position;

        StartPosition = transform.position;
        RandomPos = transform.position;
        RandomPos.x += Random.Range(-0.2f, 0.2f);
        RandomPos.y += Random.Range(-0.2f, 0.2f);
    }

    void OnMouseDown()
    {
        if (Challenge_MAT_VIS_Comparing_Weights_1.instance.scaling) { return; }

        if (!Challenge_MAT_VIS_Comparing_Weights_1.instance.enableInteraction) { return; }

        if (!canDrag) { return; }

        // The camera distance is captured once on press, so the drag keeps the bubble on that
        // distance from the camera.
        distance = Vector3.Distance(transform.position, Camera.main.transform.position);
        dragging = true;
    }

    void OnMouseUp()
    {
        if (Challenge_MAT_VIS_Comparing_Weights_1.instance.scaling) { return; }

        if (!Challenge_MAT_VIS_Comparing_Weights_1.instance.enableInteraction) { return; }

        if (!canDrag) { return; }

        dragging = false;

        if (!placedOnScale)
        ReturnToOrigin();
    }

    private void Update()
    {
        if (!dragging)
        {
            // t rises by 0.3 per second, so each drift takes about 3.3 seconds. The next target is
            // then picked within ±0.2 of the original position, starting from wherever the bubble
            // is now.
            if (t < 1)
            {
                t += Time.deltaTime * 0.3f;
            }
            else
            {
                // repeat forever
                StartPosition = transform.position;
                RandomPos = initialPosition;
                RandomPos.x += Random.Range(-0.2f, 0.2f);
                RandomPos.y += Random.Range(-0.2f, 0.2f);
                t = 0;
            }
            transform.position = Vector3.Lerp(StartPosition, RandomPos, t);
        }

        if (Challenge_MAT_VIS_Comparing_Weights_1.instance.scaling) { return; }

        if (!Challenge_MAT_VIS_Comparing_Weights_1.instance.enableInteraction) { return; }

        if (!canDrag) { return; }

        if(dragging)
        {
            Vector3 mousePosition = Input.mousePosition;
            mousePosition.z = 0;

            Ray ray = Camera.main.ScreenPointToRay(mousePosition);
            Vector3 position = ray.GetPoint(distance);

            transform.position = position;
        }       
    }

    /// <summary>
    /// canDrag stays false until the tween finishes, which also makes collisions be ignored in the
    /// meantime. The snap without elasticity takes 0.1 s and the elastic return takes 0.5 s.
    /// </summary>
    private void ReturnToOrigin(GameObject go = null, bool elastic = true)
    {
        if(go == null)
        {
            go = gameObject;
        }

        objSelected = go;

        canDrag = false;
       
        if(!elastic)
        {
            LeanTween.moveLocal(go, Vector3.zero, 0.1f).setOnComplete(OnReturnedToOrigin);
            return;
        }
            
        LeanTween.moveLocal(go, Vector3.zero, 0.5f).setEaseOutElastic().setOnComplete(OnReturnedToOrigin);
    }

    private void OnReturnedToOrigin()
    {
        if(!placedOnScale)
        {
            // Setting t to 1 makes the next Update start a new drift from the returned position.
            t = 1;
            canDrag = true;
        }
        else
        {
            // The scale position is applied only once the short tween to zero has ended.
            objSelected.transform.localPosition = scaleObject.posOnScale;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (!canDrag) { return; }

        if (collision.collider.name == "bubble")
        {
            canDrag = false;
            dragging = false;
            ReturnToOrigin();
            return;
        }

        if (collision.collider.name == "robot")
        {
            placedOnScale = true;
            canDrag = false;
            dragging = false;
            // The parent is moved under the robot before this bubble is destroyed, so the visible
            // parent stays on the scale.
            transformParent.SetParent(collision.collider.transform);
            ReturnToOrigin(transformParent.gameObject, false);
            Challenge_MAT_VIS_Comparing_Weights_1.instance.PlacedOnScale(scaleObject);
            Destroy(gameObject);
        }
    }
}
