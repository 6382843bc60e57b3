/*
 * Draggable 2D trash piece sorted into containers. While held it follows the pointer projected
 * onto a camera-facing plane through itself and selects the nearest overlapping Container; on
 * release it reports a right or wrong container to par by comparing type. When not held it spins
 * at rot_vel and drifts back to src_pos, playing its AudioSource once on arrival. NoGyro.locked is
 * set while dragging and cleared on release or Kill.
 */
using System.Collections.Generic;
using UnityEngine;
using Vuforia;

namespace NAT_KIN_1_Recycle {
    public class Trash2D : MonoBehaviour {
        public Camera cam;

        public Vector3 rot_vel = new Vector3(0, 40, 0);

        public float ret_vel = 0.8f;

        public float min_red = 0.7f;

        public Vector3 src_pos;

        public ContainerSet cset;

        public Challenge_NAT_KIN_1_Recycle par;

        private Vector3 start_scale;

        /// <summary>
        /// Containers whose triggers overlap this object; an entry is added per enter and
        /// List.Remove drops one matching entry per exit.
        /// </summary>
        private List<Container> currentCollisions = new List<Container>();

        public GameObject arrows_go;

        public float mov_scale = 0.1f;

        private void OnTriggerEnter(Collider col) {
            Container co = col.GetComponent<Container>();
            if (co != null) {
                currentCollisions.Add(co);
            }
        }

        private void OnTriggerExit(Collider col) {
            Container co = col.GetComponent<Container>();
            if (co != null) {
                currentCollisions.Remove(co);
            }
        }

        private void Start()
        {
            start_scale = transform.localScale;
        }

        public void Kill() {
            Destroy(gameObject);
            NoGyro.locked = false;
        }

        // Projects the mouse position or the touch position to a plane
        private Vector3 projectPointer(Camera c) {
            Vector3 v = Input.mousePosition;
            // A touch, when present, overrides the mouse position.
            if (Input.touchCount > 0) {
                v = Input.GetTouch(0).position;
            }

            Ray mr = c.ScreenPointToRay(v);
            Vector3 n = c.transform.localToWorldMatrix.MultiplyVector(new Vector3(0, 0, 1));
            float d = -Vector3.Dot(n, transform.position);
            // Solves (origin + t * direction) · n + d = 0 for the plane through this object's
            // position whose normal is the camera's forward axis.
            float t = -(Vector3.Dot(mr.origin, n) + d)/Vector3.Dot(mr.direction, n);

            return mr.origin + mr.direction * t;
        }
		
        private bool drag;
        
        private Vector3 last_p;

        public int type;

        private Container cur;

        private void OnMouseDown() {
            // Starting point for the per-frame pointer deltas in Update.
            last_p = projectPointer(cam);
            drag = true;
            NoGyro.locked = true;

            if (arrows_go != null) {
                arrows_go.SetActive(false);
            }
        }

        private bool in_place;

        private void OnMouseUp() {
            if (arrows_go != null) {
                arrows_go.SetActive(true);
            }
            drag = false;
            // Clearing in_place lets the arrival sound play again after this drop.
            in_place = false;
            NoGyro.locked = false;

            if (cur != null) {
                cur.Deselect();
                
                // Scoring happens only if a container was selected at release; a matching type
                // also raises that container's count.
                if (cur.type == type) {
                    par.OnCorrectContainer();
                    cur.count += 1;
                } else {
                    par.OnIncorrectContainer();
                }

                cur = null;
            }
        }

        void Update() {
            Vector3 p1 = projectPointer(cam);

            if (drag) {
                // Move when is dragged
                if (Input.GetMouseButton(0)) {
                    Vector3 d = p1 - last_p;
                    transform.position += d;
                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, src_pos.z);
                    last_p = p1;
                }

                // Quick fix for touch down without click down
                transform.position = p1;
                
                
                // Find nearest container
                float cdis = 100000;
                Container new_cur = null;

                foreach (var itm in currentCollisions) {
                    // Compares along X only: the container's local x, scaled by its parent's X
                    // scale, against this object's local x.
                    float dis = Mathf.Abs(itm.transform.localPosition.x * itm.transform.parent.localScale.x - transform.localPosition.x);
                    if (dis < cdis) {
                        cdis = dis;
                        new_cur = itm;
                    }   
                }

                // Update 'selected' value
                if (cur != new_cur && new_cur != null) {
                    // The name plays only when the selection changes to a different non-null
                    // container, not every frame.
                    new_cur.PlayContainerName();
                }
                if (cur != null) {
                    // Each frame the previous pick is deselected before the current one is
                    // selected, so at most one container shows as selected.
                    cur.Deselect();
                }
                cur = new_cur;
                if (cur != null) {
                    cur.Select();
                }
            } else {
                // Roate
                transform.Rotate(rot_vel * Time.deltaTime);

                // Return to initial placeway
                Vector3 d = src_pos - transform.localPosition;
                float dis = d.magnitude;
                if (dis > 0.000001f) {
                    d /= dis;

                    // Moves ret_vel units per second, capped at the remaining distance, e.g.
                    // ret_vel 0.8 at 0.02 s moves 0.016 units.
                    float h = Time.deltaTime * ret_vel;
                    if (h > dis) {
                        h = dis;
                    }

                    transform.localPosition += h * d;
                } else {
                    // 'in_place' don't let to play more than one time
                    if (par.timesIncorrect != 2 && !in_place) {
                        // Also skipped while par.timesIncorrect equals 2.
                        this.GetComponent<AudioSource>().Play();
                    }
                    in_place = true;
                }
            }

            if (cset != null) {
                // Change scale over time
                float z = (transform.localPosition.y - cset.ground_line.transform.localPosition.y) / (src_pos.y - cset.ground_line.transform.localPosition.y);
                // z is the height above cset.ground_line as a fraction of src_pos's height above
                // it, so scale is full at src_pos height and half at the ground line; halfway down
                // gives 0.75 of start_scale.
                transform.localScale = start_scale * (z * 0.5f + 0.5f);
            }
        }
    }
}
