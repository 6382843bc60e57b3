/*
 * Launches a piece out of a chest in a random direction inside a cone, growing it from zero size.
 * After a random delay of a few seconds it stops, becomes a trigger and floats without gravity; it
 * is pushed apart from the sensor's overlapping objects, pulled back inside the limiter's bounds
 * and turned gradually toward the main camera. Start sets the launch velocity and zero scale,
 * Update drives the size and the one-time switch to floating, and FixedUpdate applies forces only
 * after that switch. Eliminate makes Update shrink the shared time factor back down until the
 * object is destroyed.
 */
using UnityEngine;

public class Cover_LNN1_Chest_Object : MonoBehaviour
{

	private Rigidbody rb;
    public float lifetime;
    private Vector3 start_scale;
    public Vector3 cone_dir;
    public float force;
    private float time;
    private float limit;
    public float cone_aperture = 1f;

    private Collider collider;
    public PhysicsSensor sensor;
    public Collider limiter;
    private const float repulsionForce = 3;

    private float rotationSmoothing = .8f;
    private const float rotationSmoothingMean = .85f;
    private const float rotationSmoothingVar = .11f;

    private float scaleTarget = 1.4f;

    private float timerLife;
    private int seconds; 
    private bool limitReached = false;
    private bool ready2;
    private bool runEliminate = false;

    private void Awake(){
    	// Compared in Update against whole elapsed seconds, so floating starts after 3, 4 or 5
    	// seconds: a limit of 2.7 is passed when seconds reaches 3, and a limit of 4.0 only at 5.
    	limit = Random.Range(2.5f, 4.0f);
    }

    // Called when the object is initially created
    void Start() {

    	// Gives each piece a slightly different turn rate, 0.85 plus up to ±0.055, so between
    	// about 0.795 and 0.905.
    	rotationSmoothing = rotationSmoothingMean + (Random.Range(-rotationSmoothingVar, rotationSmoothingVar)*0.5f);

        collider = GetComponent<Collider>();
        collider.enabled = false;

        cone_dir = cone_dir.normalized; // If not already normal

        rb = gameObject.AddComponent<Rigidbody>();
        time = 0;
        start_scale = transform.localScale;

        // perp and perp2 form a unit pair across cone_dir. The velocity tilts cone_dir along a
        // random angle around it by lambda, so with aperture 1 the tilt reaches 45 degrees and the
        // speed reaches force times √2.
        Vector3 perp = Vector3.Cross(cone_dir, new Vector3(0, 1, 0));
        if (perp.magnitude < 1e-8) { // Direction vector was equal to (0, 1, 0) or (0, -1, 0)
            perp = new Vector3(1, 0, 0);
        }
        perp /= perp.magnitude;
        Vector3 perp2 = Vector3.Cross(perp, cone_dir).normalized;
        float theta = Random.Range(-180.0f, 180.0f);
        float lambda = Random.Range(0.0f, 1.0f) * cone_aperture;
        Vector3 v = cone_dir + (perp * Mathf.Cos(theta) * lambda);
        v = v + (perp2 * Mathf.Sin(theta) * lambda);
        rb.velocity = v * force;

        // Starts invisible; Update grows it through time.
        transform.localScale = new Vector3(0, 0, 0);
        transform.rotation = Random.rotation;
    }

    // Update is called once per frame
    void Update() {
        timerLife += Time.deltaTime;
        // Wrapping at 60 does not affect the limit check, since limit is at most 4 and
        // limitReached stops any repeat.
        seconds = (int)(timerLife % 60);

        if(runEliminate){
            // time falls by 1/lifetime per second, so shrinking from full size (scaleTarget times
            // start_scale) takes about scaleTarget * lifetime seconds; once the scale goes negative
            // the object is destroyed.
            if(transform.localScale.x >= 0){
                time -= Time.deltaTime / lifetime;
                transform.localScale = start_scale * time;
            }
            if(transform.localScale.x < 0){
                Destroy(gameObject);
            }
        }else{
            // Grows while the x scale is at most scaleTarget times start_scale, the size the chest
            // gave it.
            if(transform.localScale.x <= start_scale.x * scaleTarget){
                time += Time.deltaTime / lifetime;
                transform.localScale = start_scale * time;
            }
        }

        
        // Runs once. Making the collider a trigger ends solid collisions, and clearing velocity
        // and gravity leaves only the FixedUpdate forces and a light drag to move it.
        if(seconds > limit && !limitReached){
            limitReached = true;

            collider.enabled = true;
            collider.isTrigger = true;

            rb.velocity = Vector3.zero;
            rb.drag = 0.5f;
            rb.useGravity = false;
        }
            
    }

    void FixedUpdate(){
        if (limitReached) {
            if (sensor) {
                foreach (var c in sensor.objects) {
                    // ComputePenetration gives the direction and depth that would separate the
                    // sensor's collider from c, so pushing along it in proportion to depth spreads
                    // overlapping pieces apart.
                    if (Physics.ComputePenetration(sensor.GetComponent<Collider>(), sensor.transform.position, sensor.transform.rotation, c, c.transform.position, c.transform.rotation, out Vector3 direction, out float distance))
                        rb.AddForce(direction * distance * repulsionForce);
                }
            }

            // Keep it within limiter bounds
            if (limiter != null) {
                if (!limiter.bounds.Contains(transform.position)) {
                    // Pulls toward the nearest point of the bounds with three times the distance,
                    // so 0.5 units outside gives a force of 1.5.
                    rb.AddForce(-(transform.position - limiter.bounds.ClosestPoint(transform.position)) * repulsionForce);
                }
            }

           
            var normal = transform.rotation;
            transform.LookAt(Camera.main.transform, Camera.main.transform.up);
            // Blends from the previous rotation toward facing the camera by 1 - rotationSmoothing,
            // about 15% per physics step, so the turn eases in rather than snapping.
            transform.rotation = Quaternion.Lerp(normal, transform.rotation, 1 - rotationSmoothing);
        }
    }

    public void Eliminate(){
        // Update then shrinks from the current time value, and growth stops for good.
        runEliminate = true;
    }
}
