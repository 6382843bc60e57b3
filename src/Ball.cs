/*
 * Runs the life of one ball spawned by a Balls owner. It grows from zero to full size over
 * ani_time, then falls and spins. After lifetime it shrinks over ani_time and is destroyed, and it
 * asks the owner for a new ball. Dragging launches it along the camera view, bent by the drag
 * direction, and schedules its death. SetParent has to run before the first Update, because every
 * timing value comes from the owner.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    private Balls parent;
    private float scale = 2.3f;
    private float atime;
    private float lifetime;
    private Rigidbody rb;
    private Renderer ren;
    private Vector3 lp;
    private bool invoked;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.useGravity = false;
        
        transform.localScale = new Vector3(0, 0, 0);
        ren = GetComponentInChildren<Renderer>();
        
        invoked = false;
    }

    void Update()
    {
        // Growth phase. For example, with ani_time 0.5, an atime of 0.2 gives a scale of 2.3 * 0.2
        // / 0.5 = 0.92.
        if (atime < parent.ani_time)
        {
            atime += Time.deltaTime;
            if (atime >= parent.ani_time)
            {
                // Clamped so that the last growth frame lands exactly on full scale; gravity and a
                // random spin start at that moment.
                atime = parent.ani_time;
                rb.useGravity = true;
                rb.angularVelocity = Random.rotation.eulerAngles * parent.initial_rot;
            }
            transform.localScale = new Vector3(scale, scale, scale) * atime / parent.ani_time;
        }
        lifetime -= Time.deltaTime;
        if (lifetime < 0)
        {
            // dieTime is how far past lifetime the ball is. When it reaches ani_time, lifetime is
            // pushed far ahead so this branch stops, the scale stays at zero, and KillBall runs
            // one second later.
            float dieTime = -lifetime;
            if(dieTime >= parent.ani_time)
            {
                lifetime = 1000000;
                Invoke("KillBall", 1);
                dieTime = parent.ani_time;
            }
            rb.useGravity = false;
            transform.localScale = new Vector3(scale, scale, scale) * (1 - dieTime / parent.ani_time);
        }

        // While tracking is lost, the ball is frozen in place instead of falling.
        if (!PleIQTrackableEventHandler.isTracking)
        {
            rb.useGravity = false;
            rb.velocity = new Vector3(0, 0, 0);
        }
        else
        {
            // Gravity applies only in the free phase: fully grown and not yet shrinking.
            rb.useGravity = atime >= parent.ani_time && lifetime >= 0;
        }

        // Every frame the owner moves its shadow to this ball, sized to the rendered width.
        parent.SetShadow(transform.position, ren.bounds.size.x);
    }

    void KillBall()
    {
        if (parent != null)
            parent.NewBall();
        Destroy(gameObject);
    }

    public void SetParent(Balls bb)
    {
        parent = bb;
        lifetime = bb.lifetime;

        transform.parent = bb.gameObject.transform;
    }

    void OnMouseDown()
    {
        lp = Input.mousePosition;
    }

    void OnMouseDrag()
    {
        Vector3 dmp = Input.mousePosition - lp;
        // The drag is ignored until the pointer has moved more than minMagnitude pixels since the
        // last push. Each push resets that reference point.
        if (dmp.magnitude > parent.minMagnitude)
        {
            lp = Input.mousePosition;
            GameObject theCamera = Camera.main.gameObject;
            Vector3 cameraDirection = theCamera.transform.localToWorldMatrix.MultiplyVector(new Vector3(0, 0, 1));
            Vector3 cameraHorizontal = theCamera.transform.localToWorldMatrix.MultiplyVector(new Vector3(1, 0, 0));
            Vector3 cameraVertical = theCamera.transform.localToWorldMatrix.MultiplyVector(new Vector3(0, 1, 0));
            float thef = parent.forceToLaunch;
            // The force is the forward axis plus 0.1 of the pixel drag along the camera's right
            // and up axes, all times forceToLaunch. For example, a drag of (20, 10) adds 2 right
            // and 1 up to the unit forward vector.
            Vector3 theForce = (cameraDirection + (cameraHorizontal * dmp.x * 0.1f) + (cameraVertical * dmp.y * 0.1f)) * thef;
            rb.AddForce(theForce);
            // Only the first push schedules death after deathDuration and plays the hit sound.
            if (!invoked)
            {
                invoked = true;
                Invoke("KillBall", parent.deathDuration);
                parent.PlayHitSound();
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.relativeVelocity.magnitude > parent.minImpactSound)
        {
            // Maps impact speeds from minImpactSound to maxImpactSound onto a volume of 0 to 1,
            // capped at 1. For example, with min 2 and max 6, a speed of 4 gives 0.5.
            float theVolume = (collision.relativeVelocity.magnitude - parent.minImpactSound) / (parent.maxImpactSound - parent.minImpactSound);
            if (theVolume > 1)
                theVolume = 1;
            GetComponent<AudioSource>().volume = theVolume;
            GetComponent<AudioSource>().Play();
        }
    }
}
