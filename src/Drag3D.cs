/*
 * Lets the user drag a rigidbody across surfaces tagged Floor: each drag event casts a ray through
 * the cursor, and while the mouse is held each physics step places the body at the nearest floor
 * hit and tilts it to that surface's normal.
 */
using UnityEngine;
using UnityEngine.AI;

public class Drag3D : MonoBehaviour
{
    private Camera _camera;

    public float radius = 0.1f;

    private Vector3 newPosition;
    private Vector3 oldPosition;

    private bool isActive;

    private Rigidbody rigidBody;
    private Vector3 direction;

    private NavMeshAgent agent;

    private Collider _collider;

    private Vector3 normal;

    private RaycastHit closest;

    private Vector3 origin;

    private void Start()
    {
        // Start position, used as the target whenever the cursor ray hits no floor.
        origin = transform.position;

        isActive = false;
        _camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        if (_camera == null)
        {
            Debug.LogError("No MainCamera tagged camera found");
        }

        rigidBody = GetComponent<Rigidbody>();
        agent = GetComponent<NavMeshAgent>();
        _collider = GetComponent<Collider>();
        normal = Vector3.up;
    }

    // Update is called once per frame
    private void Update()
    {
        if (isActive == false)
            return;

        oldPosition = newPosition;
        newPosition = _camera.ScreenToWorldPoint(Input.mousePosition);
        direction = newPosition - oldPosition;
    }

    private void FixedUpdate()
    {
        if (isActive == false)
            return;

        rigidBody.position = closest.point;
        // FromToRotation gives the shortest turn from the body's current up to the surface normal;
        // pre-multiplying applies it in world space on top of the current rotation, and on flat
        // ground with up already matching it changes nothing.
        rigidBody.rotation = Quaternion.FromToRotation(rigidBody.transform.up, closest.normal) * rigidBody.rotation;
    }

    public void OnMouseDown()
    {
        newPosition = _camera.ScreenToWorldPoint(Input.mousePosition);
        oldPosition = newPosition;
        closest = new RaycastHit();
        // Seeding closest with the current pose holds the body in place for physics steps that run
        // before the first drag event.
        closest.point = rigidBody.position;
        closest.normal = rigidBody.transform.up;
        isActive = true;
    }

    public void OnMouseDrag()
    {
        Ray ray = _camera.ScreenPointToRay(Input.mousePosition);
        RaycastHit[] hits;
        hits = Physics.RaycastAll(ray);

        float minDistance = float.PositiveInfinity;
        closest = new RaycastHit();
        // If no Floor hit is found, the body is sent back to its start position, upright.
        closest.point = origin;
        closest.normal = Vector3.up;
        foreach(RaycastHit hit in hits)
        {
            if(hit.collider.CompareTag("Floor"))
            {
                // RaycastAll returns hits in no set order, so this search keeps the floor hit
                // nearest the camera, which is the first floor surface the ray meets.
                float d = Vector3.Distance(ray.origin, hit.point);
                if(d < minDistance)
                {
                    minDistance = d;
                    closest = hit;
                }
            }
        }
    }

    public void OnMouseUp()
    {
        isActive = false;

    }
}
