/*
 * Drives a companion character through a stack of OWS states: Start pushes IdleState, and
 * RaiseHand, RaiseTrash, GoTo, GoToFront and LookTo push task states on top of it. The task states
 * defined here advance in Update and, when finished, pop themselves and then call their
 * VoidCallback, so a caller can chain the next task from that callback. Walking states share
 * follow and move, which step toward a y = 0 target at walk_vel, turn at most max_rot_vel degrees
 * per second and detour round the camera's ground position. The buss flag read by isBussy is
 * cleared only by IdleState's Start and Resume.
 */
using UnityEngine;

namespace NAT_KIN_1_Recycle {
    // Override OWS a bit
    public class RecyclerCompanion : OWS {
        public CompanionEyes eyes;
        /// <summary>
        /// Attachment point; GrabObject parents objects here at zero local offset.
        /// </summary>
        public GameObject grab_;

        /// <summary>
        /// Trash whose view from camera_ob IdleState keeps clear; while null, IdleState does
        /// nothing.
        /// </summary>
        public Trash nt;

        /// <summary>
        /// Step length above which move translates even while still turning.
        /// </summary>
        public float rot_dis = 1f;

        /// <summary>
        /// When true, IdleState skips its view-avoidance walk.
        /// </summary>
        public bool paused_avoid = false;

        /// <summary>
        /// Base angle in degrees of the view cone IdleState avoids; it is divided by (distance from
        /// camera + 1), so the cone narrows as the companion stands farther away.
        /// </summary>
        public float hide_angle = 14.0f;

        public delegate void TargetCallback();

        /// <summary>
        /// Set true by IdleState's Pause and End and false by its Start and Resume.
        /// </summary>
        private bool buss = true;

        public Challenge_NAT_KIN_1_Recycle par;
        /// <summary>
        /// Seconds the companion must stay inside the view cone before IdleState walks it aside.
        /// </summary>
        public float mov_wait = 2.5f;
        /// <summary>
        /// Camera used as IdleState's viewpoint and as the obstacle that follow steers around.
        /// </summary>
        public GameObject camera_ob;

        private float prev_lvel;

        public float walk_vel;
        /// <summary>
        /// Distance at which follow and RotfState count a target as reached.
        /// </summary>
        public float distance_threshold;
        private void Start() {
            // Set Idle state as initial state
            PushState(new IdleState());
        }

        public void GrabObject(GameObject o) {
            // SetParent keeps the world pose by default, so the object keeps its world rotation
            // and only its position snaps to grab_.
            o.transform.SetParent(grab_.transform);
            o.transform.localPosition = Vector3.zero;
        }
        public void ReleaseObject(GameObject o) {
            o.transform.SetParent(null);
        }

        /// <summary>
        /// Base state that walks the companion sideways when it stands between camera_ob and nt,
        /// and keeps buss false between its Start/Resume and Pause/End.
        /// </summary>
        private class IdleState : OWS.State {
            /// <summary>
            /// Seconds spent continuously inside the view cone; reset to 0 when the companion
            /// leaves it.
            /// </summary>
            private float last_mov = 0;

            public override void Pause() {
                RecyclerCompanion obp = ((RecyclerCompanion)parent);
                obp.buss = true;
            }
            public override void Resume() {
                RecyclerCompanion obp = ((RecyclerCompanion)parent);
                obp.buss = false;
            }

            public override void Start() {
                RecyclerCompanion obp = ((RecyclerCompanion)parent);
                obp.buss = false;
            }

            public override void End()
            {
                RecyclerCompanion obp = ((RecyclerCompanion)parent);
                obp.buss = true;
            }

            public override void Update() {
                RecyclerCompanion obp = ((RecyclerCompanion)parent);

                if (obp.nt && !obp.paused_avoid) {
                    // Unit direction from camera to companion; the dis > 0 check avoids dividing
                    // by zero when they coincide.
                    Vector3 fv = obp.transform.position - obp.camera_ob.transform.position;
                    float dis = fv.magnitude;
                    if (dis > 0) {
                        fv /= dis;
                    }
                    Vector3 fv2 = obp.nt.transform.position - obp.camera_ob.transform.position;
                    fv2 = fv2.normalized;
                    float a = Mathf.Acos(Vector3.Dot(fv, fv2));
                    // Cone angle in degrees, e.g. hide_angle 14 at 1 unit from the camera gives 14
                    // / 2 = 7, converted to radians below before comparing with a.
                    float thd = obp.hide_angle/(dis + 1f);
                    if (a < thd * Mathf.PI/180f) {
                        // Walking starts only after mov_wait seconds in the cone, so brief
                        // crossings don't move the companion.
                        if (last_mov > obp.mov_wait) {
                            obp.anim.SetBool("walk", true);

                            // Horizontal perpendicular to the camera-to-companion direction; the
                            // sign flip below points it away from the side where the trash lies,
                            // so the step widens the angle between them.
                            Vector3 mov = new Vector3(fv.z, 0, -fv.x);
                            float d = 1.0f;
                            if (Vector3.Dot(mov, fv2) > 0) {
                                d = -1.0f;
                            }
                            obp.move(mov * d * obp.walk_vel * Time.deltaTime);
                        }
                        last_mov += Time.deltaTime;
                    } else {
                        last_mov = 0;
                        obp.anim.SetBool("walk", false);
                    }
                }
            }

        }

        /// <summary>
        /// Turns the companion in place about the world Y axis toward a ground point, then pops
        /// itself and calls the callback.
        /// </summary>
        private class TurnState : OWS.State { 
            private Vector3 target_pos;
            private VoidCallback rcb;
            public TurnState(Vector3 t, VoidCallback cb=null) {
                rcb = cb;
                target_pos = t;
                target_pos.y = 0;
            }

            public override void Start() {
                RecyclerCompanion obp = ((RecyclerCompanion)parent);
            }

            public override void End() {
                RecyclerCompanion obp = ((RecyclerCompanion)parent);
            }

            public override void Update() {
                RecyclerCompanion obp = ((RecyclerCompanion)parent);
                Vector3 fv = obp.transform.localToWorldMatrix.MultiplyVector(obp.forward_vector).normalized;

                Vector3 p = obp.transform.position;
                p.y = 0;

                float dis = Vector3.Distance(p, target_pos);

                Vector3 dv = target_pos - p;
                float dis2 = dv.magnitude;
                if (dis2 > 0) {
                    dv /= dis2;
                }
                // Signed angle in degrees; the clamp keeps Acos defined when rounding pushes the
                // dot product slightly past ±1, and the cross product's y sign picks the turning
                // direction.
                float a = Mathf.Acos(Mathf.Clamp(Vector3.Dot(fv, dv), -1.0f, 1.0f)) * 180f / Mathf.PI;
                if (Vector3.Cross(fv, dv).y < 0) {
                    a = -a;
                }
                // Per-frame cap, e.g. max_rot_vel 4 at 0.02 s allows at most 0.08 degrees this
                // frame.
                float mx_a = obp.max_rot_vel * Time.deltaTime;
                if (Mathf.Abs(a) > mx_a) {
                    if (a < 0) {
                        a = -mx_a;
                    } else {
                        a = mx_a;
                    }
                }

                obp.transform.Rotate(new Vector3(0, a, 0));

                // Done within about 5.7 degrees (acos 0.995); popping before calling rcb means any
                // state rcb pushes goes on top of what lay beneath this one.
                if (Vector3.Dot(fv, dv) > 0.995f) {
                    parent.PopState();
                    if (rcb != null) {
                        rcb();
                    }
                }
            }
        }

        /// <summary>
        /// Fires an Animator trigger and waits until the trigger is consumed and layer 0 has left
        /// the named state.
        /// </summary>
        private class AnimState : OWS.State {
            private VoidCallback rcb;
            private string trig;
            private int stat;
            public AnimState(string trigger_name, string state_name, VoidCallback cb) {
                rcb = cb;
                trig = trigger_name;
                // Hashed once so Update can compare it against shortNameHash each frame.
                stat = Animator.StringToHash(state_name);
            }

            public override void Start() {
                RecyclerCompanion obp = ((RecyclerCompanion)parent);
                obp.anim.SetTrigger(trig);
            }

            public override void End() {
                RecyclerCompanion obp = ((RecyclerCompanion)parent);
            }

            public override void Update() {
                RecyclerCompanion obp = ((RecyclerCompanion)parent);

                // Both checks are needed: just after SetTrigger layer 0 is still in some other
                // state, but the trigger stays set until a transition consumes it, so the state
                // isn't ended early.
                if (obp.anim.GetCurrentAnimatorStateInfo(0).shortNameHash != stat && !obp.anim.GetBool(trig)) {
                    parent.PopState();
                    if (rcb != null) {
                        rcb();
                    }
                }
            }
        }

        /// <summary>
        /// Walks to a fixed ground point by calling follow each frame, with the walk animation on
        /// for the state's lifetime.
        /// </summary>
        private class GotoState : OWS.State {
            private Vector3 target_pos;
            private VoidCallback rcb;
            public GotoState(Vector3 t, VoidCallback cb=null) {
                rcb = cb;
                target_pos = t;
                // Y is dropped because follow works on the y = 0 plane.
                target_pos.y = 0;
            }
            public override void Start() {
                RecyclerCompanion obp = ((RecyclerCompanion)parent);
                obp.anim.SetBool("walk", true);
            }

            public override void End() {
                RecyclerCompanion obp = ((RecyclerCompanion)parent);
                obp.anim.SetBool("walk", false);
            }

            public override void Update() {
                RecyclerCompanion obp = ((RecyclerCompanion)parent);
                bool r = obp.follow(target_pos);
                if (r) {
                    parent.PopState();
                    if (rcb != null) {
                        rcb();
                    }
                }
            }
        }

        /// <summary>
        /// Walks a list of waypoints by pushing one GotoState per point on top of itself; its own
        /// Update does nothing.
        /// </summary>
        private class FollowPathState : OWS.State {
            private Vector3[] target_pos;
            private VoidCallback rcb;
            private int i;
            public FollowPathState(Vector3[] t, VoidCallback cb=null) {
                rcb = cb;
                target_pos = t;
                i = 0;
            }
            /// <summary>
            /// Called by each GotoState after it has popped itself; e.g. with three points, the
            /// calls after points 0 and 1 push the next GotoState and the call after point 2 pops
            /// this state and runs rcb.
            /// </summary>
            private void reached() {
                i++;
                if (i >= target_pos.Length) {
                    parent.PopState();
                    if (rcb != null) {
                        rcb();
                    }
                } else {
                    parent.PushState(new GotoState(target_pos[i], reached));
                }
            }
            public override void Start() {
                RecyclerCompanion obp = ((RecyclerCompanion)parent);
                // Reads index 0, so the array must hold at least one point.
                obp.PushState(new GotoState(target_pos[0], reached));
            }

            public override void End() {
                RecyclerCompanion obp = ((RecyclerCompanion)parent);
            }

            public override void Update() {
            }
        }

        /// <summary>
        /// Walks along a circle round the target's position taken at construction, keeping the
        /// current radius, until the companion lies in the direction of a point dis in front of the
        /// target.
        /// </summary>
        private class RotfState : OWS.State {
            private Transform target;
            private Vector3 target_center;
            private float dis;
            private VoidCallback rcb;
            public RotfState(Transform t, float d, VoidCallback cb=null) {
                rcb = cb;
                target = t;
                target_center = t.position;
                dis = d;
            }
            public override void Start() {
                RecyclerCompanion obp = ((RecyclerCompanion)parent);
                obp.anim.SetBool("walk", true);
            }

            public override void End() {
                RecyclerCompanion obp = ((RecyclerCompanion)parent);
                obp.anim.SetBool("walk", false);
            }

            public override void Update() {
                RecyclerCompanion obp = ((RecyclerCompanion)parent);

                Vector3 x = target.localToWorldMatrix.MultiplyVector(new Vector3(0, 0, 1));
                Vector3 y = target.localToWorldMatrix.MultiplyVector(new Vector3(0, 1, 0));
                x.y = 0; y.y = 0;
                float dx = x.magnitude;
                float dy = y.magnitude;

                Vector3 p = target.position;
                // Front is the target's local Z or local Y axis, whichever has the longer
                // horizontal projection; dividing by that length puts the point exactly dis away
                // on the ground plane.
                if (dx > dy) {
                    p += x * dis/dx;
                } else {
                    p += y * dis/dy;
                }
                p.y = 0;

                Vector3 v1 = obp.transform.position - target_center;
                v1.y = 0;
                Vector3 v2 = p - target_center;
                v2.y = 0;

                float dp = Vector3.Dot(v1, v2);
                float dv1 = v1.magnitude;
                // Angle in radians between the companion's offset and the goal offset, both
                // measured from target_center.
                float a = Mathf.Acos(Mathf.Clamp(dp / (dv1 * v2.magnitude), -1f, 1f));

                // Arc length still to walk, e.g. radius 2 and 0.5 rad gives 1 unit.
                float dx2 = a*dv1;

                if (dx2 > obp.distance_threshold) {
                    // Caps the step at walk_vel * Time.deltaTime and converts it back to an angle,
                    // e.g. walk_vel 1 at 0.02 s on radius 2 gives 0.01 rad.
                    dx2 = Mathf.Min(dx2, obp.walk_vel * Time.deltaTime);
                    a = dx2 / dv1;
                    if (Vector3.Cross(v1, v2).y > 0) {
                        a = -a;
                    }
                    float sa = Mathf.Sin(a);
                    float ca = Mathf.Cos(a);
					// Rotates v1 about Y by a, keeping its length, so move receives only the chord
					// between old and new offsets.
					Vector3 newv = new Vector3(v1.x * ca - v1.z * sa, 0, v1.x * sa + v1.z * ca);

                    obp.move(newv - v1);
                } else {
                    parent.PopState();
                    if (rcb != null) {
                        rcb();
                    }
                }
            }
        }

        /// <summary>
        /// Walks straight to the point dis from the target on the companion's current side, then
        /// replaces itself with a RotfState that circles to the target's front and carries the
        /// original callback.
        /// </summary>
        private class GotoFrontState : OWS.State {
            private Transform target;
            private float dis;
            private VoidCallback rcb;
            public GotoFrontState(Transform t, float d, VoidCallback cb=null) {
                rcb = cb;
                target = t;
                dis = d;
            }

            /// <summary>
            /// Runs after the GotoState has popped itself, so this PopState removes the
            /// GotoFrontState before RotfState is pushed.
            /// </summary>
            private void reached() {
                RecyclerCompanion s = ((RecyclerCompanion)parent);
                s.PopState();
                s.PushState(new RotfState(target, dis, rcb));
            }
            public override void Start() {
                RecyclerCompanion s = ((RecyclerCompanion)parent);
                Vector3 v = s.transform.position - target.position;
                v.y = 0;
                // Keeps the companion's side of the target; if it stands directly above the
                // target, normalized yields zero and the goal becomes the target position itself.
                v = v.normalized * dis;
                s.PushState(new GotoState(target.position + v, reached));
            }

            public override void End() {
                RecyclerCompanion s = ((RecyclerCompanion)parent);
            }

            public override void Update() {
            }
        }

        /// <summary>
        /// Walks straight to the point dis in front of the target, recomputing that point each
        /// frame so it tracks a moving target.
        /// </summary>
        private class GotofState : OWS.State {
            private Transform target;
            private float dis;
            private VoidCallback rcb;
            public GotofState(Transform t, float d, VoidCallback cb=null) {
                rcb = cb;
                target = t;
                dis = d;
            }
            public override void Start() {
                RecyclerCompanion obp = ((RecyclerCompanion)parent);
                obp.anim.SetBool("walk", true);
            }

            public override void End() {
                RecyclerCompanion obp = ((RecyclerCompanion)parent);
                obp.anim.SetBool("walk", false);
            }

            public override void Update() {
                RecyclerCompanion obp = ((RecyclerCompanion)parent);

                Vector3 x = target.localToWorldMatrix.MultiplyVector(new Vector3(0, 0, 1));
                Vector3 y = target.localToWorldMatrix.MultiplyVector(new Vector3(0, 1, 0));
                x.y = 0; y.y = 0;
                float dx = x.magnitude;
                float dy = y.magnitude;

                Vector3 p = target.position;
                if (dx > dy) {
                    p += x * dis/dx;
                } else {
                    p += y * dis/dy;
                }
                p.y = 0;
                bool r = obp.follow(p);
                if (r) {
                    parent.PopState();
                    if (rcb != null) {
                        rcb();
                    }
                }
            }
        }

        /// <summary>
        /// Turning limit in degrees per second for move and TurnState.
        /// </summary>
        public float max_rot_vel = 4f;
        public Animator anim;
        /// <summary>
        /// Facing direction in the companion's local space, used to measure how far it must turn.
        /// </summary>
        public Vector3 forward_vector = new Vector3(0, 0, 1);
        /// <summary>
        /// Radius round the camera's ground position that follow detours around.
        /// </summary>
        public float avoid_radius = 1f;
        public float time_raise = 1f;
        /// <summary>
        /// Pushes an AnimState that fires raise_hand and calls rech once the animator has left the
        /// raise state.
        /// </summary>
        public void RaiseHand(VoidCallback rech=null) {
            AnimState w = new AnimState("raise_hand", "raise", rech);
            PushState(w);
        }

        public bool isBussy() {
            return buss;
        }

        /// <summary>
        /// Fires the trigger directly and completes after a fixed time_raise wait instead of
        /// tracking the animation; the eyes turn to par.main only when both eyes and par are set.
        /// </summary>
        public void RaiseTrash(VoidCallback rech=null) {
            if (eyes != null && par != null) {
                eyes.SetEyesTarget(par.main);
            }

            anim.SetTrigger("raise_hand");

            WaitState w2 = new WaitState(time_raise, rech);
            PushState(w2);
        }

        public void GoTo(Vector3 p, VoidCallback rech=null) {
            PushState(new GotoState(p, rech));
        }

        public void GoToFront(Transform p, float d, VoidCallback rech=null) {
            PushState(new GotofState(p, d, rech));
        }

        public void LookTo(Vector3 p, VoidCallback rech=null) {
            PushState(new TurnState(p, rech));
        }

        /// <summary>
        /// Intersects the line ray_p + t * ray_v with a sphere by solving a t² + b t + c = 0; on a
        /// hit t holds both roots, smaller first. Example: origin (0,0,0), ray_v (2,0,0), centre
        /// (1,0,0), radius 0.5 gives a 4, b -4, c 0.75, delta 4, so t = (0.25, 0.75).
        /// </summary>
        private bool raySphere(Vector3 ray_p, Vector3 ray_v, Vector3 s_o, float s_r, out Vector2 t) {
            float s_r2 = s_r * s_r;
            float a = Vector3.Dot(ray_v, ray_v);
            float b = 2 * Vector3.Dot(ray_v, (ray_p - s_o));
            float c = Vector3.Dot((ray_p - s_o), (ray_p - s_o)) - s_r2;
            float delta = b * b - 4 * a * c;
            if (delta < 0) {
                t = new Vector2(0, 0);
                return false;
            }
            delta = Mathf.Sqrt(delta);
            t = new Vector2((-b - delta) / (2 * a), (-b + delta)/(2 * a));
            return true;
        }

        /// <summary>
        /// Takes one walking step toward target_pos on the y = 0 plane, detouring round the camera,
        /// and returns true once the companion is within distance_threshold after the step.
        /// </summary>
        private bool follow(Vector3 target_pos) {
            Vector3 fv = this.transform.localToWorldMatrix.MultiplyVector(forward_vector).normalized;

            Vector3 my_pos = this.transform.position;
            my_pos.y = 0;
            Vector3 direct_path = target_pos - my_pos;
            float d = direct_path.magnitude;
            if (d > 0) {
                // Step is walk_vel * Time.deltaTime but never longer than the remaining distance,
                // so the last step lands on the target.
                direct_path = direct_path.normalized * Mathf.Min(walk_vel * Time.deltaTime, d);
            }
            float price = direct_path.magnitude;
            Vector3 next_pos = my_pos + direct_path;

            // Check collision
            Vector3 pos_0 = camera_ob.transform.position;
            pos_0.y = 0;
            Vector3 dp = next_pos - pos_0;
            float s = dp.magnitude;
            s = (my_pos - pos_0).magnitude;
            // A detour is considered only when the target and the next position point more than 90
            // degrees apart as seen from the camera.
            if (Vector3.Dot(target_pos - pos_0, dp) < 0) {
                Vector3 p1 = target_pos - my_pos;
                Vector2 t;
                // ray_v is the whole offset to the target, so t.x in [0, 1) means the circle is
                // entered before reaching the target.
                if (raySphere(my_pos, p1, pos_0, avoid_radius, out t)) {
                    if (t.x >= 0 && t.x < 1) {
                        Vector3 dp0 = my_pos - pos_0;
                        // Perpendicular to the camera-to-companion offset, i.e. tangent to a
                        // circle round the camera, scaled to this frame's step and flipped to keep
                        // progress toward the target.
                        Vector3 dp1 = new Vector3(-dp0.z, dp0.y, dp0.x);
                        dp1 = dp1.normalized * direct_path.magnitude;
                        if (Vector3.Dot(dp1, direct_path) < 0) {
                            dp1 = -dp1;
                        }
                        next_pos = my_pos + dp1;
                    }
                }
            }

            direct_path = next_pos - my_pos;

            move(direct_path);

            // Measured after move, which may turn without translating.
            my_pos = this.transform.position;
            my_pos.y = 0;
            direct_path = target_pos - my_pos;
            if (direct_path.magnitude > distance_threshold) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Turns the companion toward rg by at most max_rot_vel * Time.deltaTime degrees, then adds
        /// rg to its position if this frame's turn is under 1 degree or rg is longer than rot_dis.
        /// </summary>
        private void move(Vector3 rg) {
            Vector3 fv = this.transform.localToWorldMatrix.MultiplyVector(forward_vector).normalized;

            Vector3 my_pos = this.transform.position;
            my_pos.y = 0;
            Vector3 dp = rg;
            float price = rg.magnitude;
            if (price > 0) {
                dp = dp.normalized;
            }
            float a = Mathf.Acos(Mathf.Clamp(Vector3.Dot(fv, dp), -1f, 1f)) * 180f/Mathf.PI;

            if (Vector3.Cross(fv, dp).y < 0) {
                a = -a;
            }

            float mx_a = max_rot_vel * Time.deltaTime;
            if (Mathf.Abs(a) > mx_a) {
                if (a < 0) {
                    a = -mx_a;
                } else {
                    a = mx_a;
                }
            }


            this.transform.Rotate(new Vector3(0, a, 0));

            // Tests the clamped angle, e.g. max_rot_vel 4 at 0.02 s caps it at 0.08 degrees, which
            // is under 1, so the step is applied.
            if (Mathf.Abs(a) < 1f || price > rot_dis) {
                this.transform.position += rg;
            }
        }
    }
}
