/*
 * Lets the player drag a ball at its current screen depth, then on release throws it forward and
 * upward and asks the challenge's pet to follow it. While the ball is not held, it eases back
 * toward its start position each frame. Once it is within 0.2 units of home and at least a second
 * has passed since the throw, it tells the challenge to stop following. Mouse input does nothing
 * while the challenge's blockInteraction flag is set.
 */
using UnityEngine;

public class Feed_Pet_Ball : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    private Rigidbody m_rigidbody;
    private bool dragging;
    private Vector3 initialPosition;
    /// <summary>
    /// Time after which the return-home check may end the follow. A value of 0 means no throw is
    /// pending, so the check does nothing until the next release.
    /// </summary>
    private float delayAfterCheckDistance;

    private void Awake()
    {
        m_rigidbody = GetComponent<Rigidbody>();
        initialPosition = transform.position;
    }
    void Update()
    {
        // A ball that falls below y = -1 respawns at (0, 0.5, 0), not at initialPosition.
        if(transform.position.y < -1)
        {
            transform.position = Vector3.zero + Vector3.up * 0.5f;
        }
        if (!dragging)
        {
            // The factor is small: at 60 fps it is about 0.0025 per frame, so this is a slow drift
            // that runs alongside any Rigidbody motion.
            transform.position = Vector3.Lerp(transform.position, initialPosition, Time.deltaTime * 0.15f);
            if(Challenge_VIS_NAT_Feed_Pet_1.instance.obj3dPet.followObject != null)
            if (Challenge_VIS_NAT_Feed_Pet_1.instance.obj3dPet.followObject.name == "Ball")
            {
                if (Vector3.Distance(transform.position, initialPosition) < 0.2f)
                {
                    if(delayAfterCheckDistance < Time.time && delayAfterCheckDistance != 0)
                    {
                        Challenge_VIS_NAT_Feed_Pet_1.instance.FollowBall(null);
                        delayAfterCheckDistance = 0;
                    }
                    
                }
            }
        }
    }
    private void OnMouseDown()
    {
        if (Challenge_VIS_NAT_Feed_Pet_1.instance.blockInteraction)
        {
            return;
        }

        dragging = true;
        // The screen depth is stored so the drag keeps the ball at the same distance from the
        // camera.
        screenPoint = Camera.main.WorldToScreenPoint(transform.position);
        // The offset keeps the grabbed point under the cursor instead of snapping the ball's
        // centre to it.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(                   Input.mousePosition.x,
                                                           Input.mousePosition.y,                        screenPoint.z));
    }
    private void OnMouseDrag()
    {
        if (Challenge_VIS_NAT_Feed_Pet_1.instance.blockInteraction)
        {
            return;
        }

        Vector3 curScreenPoint = new Vector3(
                                                   Input.mousePosition.x,
                                                   Input.mousePosition.y,
                                                screenPoint.z);
        var newPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        // Drag targets at or below y = 0 are ignored, and the ball stays at its last valid
        // position.
        if (newPosition.y > 0)
        {
            transform.position = newPosition;
        }
    }
    private void OnMouseUp()
    {
        if (Challenge_VIS_NAT_Feed_Pet_1.instance.blockInteraction)
        {
            return;
        }

        Challenge_VIS_NAT_Feed_Pet_1.instance.OnTouchCorrect(0);
        // Arms the return check one second from now, which gives the throw time to carry the ball
        // away from home.
        delayAfterCheckDistance = Time.time + 1;
        Challenge_VIS_NAT_Feed_Pet_1.instance.FollowBall(transform);
        // VelocityChange ignores mass, so the ball gains 3 units/s forward and 1 unit/s up
        // whatever its Rigidbody weighs.
        m_rigidbody.AddForce(Vector3.forward * 3, ForceMode.VelocityChange);
        m_rigidbody.AddForce(Vector3.up , ForceMode.VelocityChange);
        dragging = false;
    }
}
