/*
 * Moves a walker over its Cube's rounded surface in alternating walk and stand phases kept in the
 * walking timer. Each walking frame projects a forward step onto the surface and checks the cube's
 * other obstacles. It then either tilts onto the surface normal and moves, or turns in place when
 * blocked. Nothing runs until cube is set, as Cube.Start does.
 */
using UnityEngine;

namespace Walk
{
    public class Walker : Obstacle
    {
        public float velocity;
        public float runVelocity;
        public float dodgeF = 0.5f;
        public float rotVel = 10.0f;
        /// <summary>
        /// A positive value is the walking time left; a negative value counts up to zero while
        /// standing. Starting at 0, the first update begins a walk.
        /// </summary>
        float walking;

        public float stay_time = 1.5f;
        public float walk_time = 3.5f;
        public int max_state = 4;

        public Transform down;
        public bool isWalking;
        public Animator animator;

        void Start()
        {
            down = transform.Find("down");
        }

        // Update is called once per frame
        void Update()
        {
            if (cube == null) return;
            if (walking > 0)
            {
                walking -= Time.deltaTime;
                if (walking < 0)
                {
                    // Standing lasts stay_time ± 1.5 s. The state is 3..max_state modulo
                    // max_state, so with 4 it is 3 or 0. The move below still runs this frame.
                    walking = -stay_time + Random.Range(-1.5f, 1.5f);
                    if (animator != null)
                        animator.SetInteger("state", Random.Range(3, max_state + 1) % max_state);
                }
                Vector3 n;
                Vector3 rp;
                float VELOCITY = velocity;
                if (running) VELOCITY = runVelocity;
                cube.filterPosition(down.position + transform.forward * Time.deltaTime * VELOCITY, out rp, out n);

                bool correctDirection = true;
                bool bik = false;
                // yForw is the right axis; Dot(yForw, p) + jTmp is an obstacle's signed distance
                // from the walker's forward-up plane.
                Vector3 yForw = transform.localToWorldMatrix.MultiplyVector(new Vector3(1, 0, 0)).normalized;
                float jTmp = -Vector3.Dot(yForw, transform.position);

                foreach (Obstacle obstacle in cube.obstacles)
                {
                    if (obstacle != this)
                    {
                        Vector3 dir = obstacle.transform.position - rp;
                        // An overlapping obstacle ahead blocks the step; a non-overlapping one
                        // within the radius sum sideways sets bik, which adds a small dodge turn.
                        if (dir.magnitude < radius + obstacle.radius)
                        {
                            if (Vector3.Dot(dir, transform.forward) > 0)
                            {
                                correctDirection = false;
                                break;
                            }
                        }
                        else if (Mathf.Abs(Vector3.Dot(yForw, obstacle.transform.position) + jTmp) < (obstacle.radius + radius))
                        {
                            bik = true;
                        }
                    }
                }

                if (correctDirection)
                {
                    isWalking = true;
                    Vector3 ypoint = transform.localToWorldMatrix.MultiplyVector(new Vector3(0, 1, 0)).normalized;
                    float ang = Vector3.Dot(n, ypoint);
                    // Clamped to keep Acos defined; rotating by -ang about Cross(n, up) turns the
                    // up axis onto the normal, which is skipped when the axis is near zero.
                    if (ang < -0.99999f)
                        ang = -0.99999f;
                    if (ang > 0.99999f)
                        ang = 0.99999f;
                    ang = Mathf.Acos(ang);
                    Vector3 axis = Vector3.Cross(n, ypoint);
                    float l = axis.magnitude;
                    if (l > 0.00001f)
                    {
                        axis /= l;
                        transform.Rotate(axis, -ang * 180f / Mathf.PI, Space.World);
                    }

                    if (bik)
                    {
                        transform.Rotate(new Vector3(0, 1, 0), Time.deltaTime * rotVel * dodgeF, Space.Self);
                    }
                    // Places the body so its down child sits on rp.
                    transform.position = rp - transform.localToWorldMatrix.MultiplyVector(down.localPosition);
                }
                else
                {
                    transform.Rotate(new Vector3(0, 1, 0), Time.deltaTime * rotVel, Space.Self);
                }
                return;
            }

            isWalking = false;

            walking += Time.deltaTime;
            if (walking > 0)
            {
                running = Random.Range(0.0f, 1.0f) > 0.7f;

                if (animator != null)
                {
                    if (running)
                    {
                        animator.SetInteger("state", 2);
                    }
                    else
                    {
                        animator.SetInteger("state", 2);
                    }

                }
                // Walks for walk_time ± 1.5 s; a walk_time under 1.5 can give a non-positive
                // value, which keeps the walker standing.
                walking = walk_time + Random.Range(-1.5f, 1.5f);
            }
        }

        /// <summary>
        /// A click forces a stand of stay_time ± 1.5 s with a random state from 0 to max_state.
        /// </summary>
        void OnMouseDown()
        {
            walking = -stay_time + Random.Range(-1.5f, 1.5f);
            if (animator != null)
                animator.SetInteger("state", Random.Range(0, max_state + 1));
            isWalking = false;
        }
        bool running;
    }
}
