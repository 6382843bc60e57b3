/*
 * Drives the windsurf character. Update follows the animator between idle and navigation, stopping
 * the foam when idle and starting it when navigating. When a canvas joystick exists, Update also
 * moves and steers the board, and taps are ignored. In the FSC56 main AR scene, touching a
 * Windsurf_Letter removes it, and destroying the board also destroys the controller's created
 * object.
 */
using UnityEngine;

public class Windsurf : Experience
{
    private ParticleSystem foam_ps;
    private int windsurfIdle = Animator.StringToHash("Windsurf State.windsurf_idle");
    private int windsurfFly = Animator.StringToHash("Windsurf State.windsurf_navegation");
    /// <summary>
    /// These latches make the idle and navigation branches run once per entry; entering either
    /// state re-arms the other.
    /// </summary>
    private bool windsurfInIdle = true;
    private bool windsurfInNav = true;
    private Vector3 movementDirection;

    public float moveSpeed = 5f; 
    public float smoothRotationSpeed = 10f;

    // Inicializar y asignar datos
    void Start()
    {
        Transform windsurf = transform.GetChild(0);
        anim = windsurf.GetComponent<Animator>();
        foam_ps = windsurf.transform.Find("Windsurf/Windsurf_table/foam").GetComponent<ParticleSystem>();
        foam_ps.Stop();
    }

    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.fullPathHash == windsurfIdle && windsurfInIdle)
        {
            windsurfInIdle = false;
            windsurfInNav = true;
            foam_ps.Stop();
        }
        else if (stateInfo.fullPathHash == windsurfFly && windsurfInNav)
        {
            windsurfInNav = false;
            windsurfInIdle = true;
            // The foam is started only if it has fully stopped, so re-entering navigation does not
            // restart emission that is already playing.
            if (foam_ps.isStopped) { foam_ps.Play(); }
        }

        // Movimiento Windsurf con Joystick
        if (CanvasJoystick.instance != null)
        {
            // Axis x steers along world X and axis y along world Z, so the stick maps onto the
            // horizontal plane.
            float xAxis = CanvasJoystick.instance.GetAxis().x;
            float yAxis = CanvasJoystick.instance.GetAxis().y;

            // Calcular dirección
            movementDirection = new Vector3(xAxis, 0, yAxis).normalized;

            // Mover el objeto
            Vector3 targetPosition = transform.position + movementDirection * moveSpeed * Time.deltaTime;
            // The direction is normalized, so any nonzero tilt, even a small one, moves at the
            // full moveSpeed units per second. For example, at 60 fps and speed 5, that is about
            // 0.083 per frame.
            transform.position = targetPosition;

            // Rotación del objeto
            if (movementDirection != Vector3.zero)
            {
                // Atan2(x, z) measures the heading from +Z. Input (1, 0) gives 90 degrees and
                // input (0, -1) gives 180 degrees.
                float targetAngle = Mathf.Atan2(movementDirection.x, movementDirection.z) * Mathf.Rad2Deg;
                // LerpAngle turns the short way round. With speed 10 at 60 fps, the factor is
                // about 0.17, so the board covers about a sixth of the remaining angle each frame.
                float smoothedAngle = Mathf.LerpAngle(transform.eulerAngles.y, targetAngle, smoothRotationSpeed * Time.deltaTime);
                transform.rotation = Quaternion.Euler(0, smoothedAngle, 0);
            }
        }
    }

    private void OnDestroy()
    {
        if (DataController.instance.IsFSC56() && DataController.instance.InMainARScene())
        {
            Destroy(PleIQARController.instance.objectCreated);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        // Trigger events need a Rigidbody on one side; Windsurf_Experience adds one only in this
        // same mode.
        if (DataController.instance.IsFSC56() 
            && DataController.instance.InMainARScene() 
            && other.gameObject.GetComponent<Windsurf_Letter>()) 
            { other.gameObject.GetComponent<Windsurf_Letter>().DestroyLetter(); }
    }

    private void OnMouseDown()
    {
        // When a joystick is present, movement comes from the stick and tapping does not start the
        // animation.
        if (CanvasJoystick.instance != null) return;

         if (stateInfo.fullPathHash == windsurfIdle)
        {
            anim.SetInteger("id", 0);
            anim.SetTrigger("go");
            windsurfInIdle = false;
        }
    }
}
