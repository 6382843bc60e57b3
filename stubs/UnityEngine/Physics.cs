// Stand-in for UnityEngine physics (Ray, Plane, Rigidbody(2D), colliders, CharacterController, ConstantForce, Collision(2D), RaycastHit(2D), Physics, Physics2D): state holders; a body falls under gravity onto the colliders' bounds under it and rolls off them, no other simulation; rays meet the enabled colliders' bounds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 dir;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
        public Vector3 origin { get; set; }
        public Vector3 direction { get => dir; set => dir = value.normalized; }
        public Vector3 GetPoint(float distance) => origin + dir * distance;
    }

    public struct Plane
    {
        public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }
        public Vector3 normal { get; set; }
        public float distance { get; set; }

        public bool Raycast(Ray ray, out float enter)
        {
            float along = Vector3.Dot(ray.direction, normal);
            float toPlane = -Vector3.Dot(ray.origin, normal) - distance;
            if (Mathf.Approximately(along, 0f)) { enter = 0f; return false; }
            enter = toPlane / along;
            return enter > 0f;
        }
    }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
    }

    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Only the y part of this ever moves the body, and only while Fall drops it. The x and z
        /// parts, and angularVelocity, are kept but never applied, whereas Unity moves and turns a
        /// body by them every physics step.
        /// </summary>
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public RigidbodyInterpolation interpolation { get; set; }
        /// <summary>
        /// The force and torque methods do nothing, so neither mass nor drag ever has an effect.
        /// Unity's versions change the body's velocity or angular velocity at the next physics
        /// step.
        /// </summary>
        public void AddForce(Vector3 force) { }
        public void AddForce(Vector3 force, ForceMode mode) { }
        public void AddTorque(Vector3 torque) { }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode) { }
        // The body's pose is its transform's.
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        // Each frame (after FixedUpdate) a body under gravity, neither kinematic nor held in height, falls, as fast as gravity
        // has made it, until its solid colliders rest on the tops of other solid colliders under them; a kinematic one is still.
        // Resting, it rolls along x, 3 a second, away from the first top's centre (to the right when centred on it, where Unity's
        // would stay), unless its centre is over a still one's top (no body, or a kinematic one), or tops either side of its
        // centre hold it, or a solid collider beside it stops it.
        internal static void Fall(float step)
        {
            Collider[] solid = null;
            foreach (var body in Host.SceneObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(b => (object)b != null).ToArray())
            {
                if (body.isKinematic) body.velocity = Vector3.zero;
                if (body.isKinematic || !body.useGravity || (body.constraints & RigidbodyConstraints.FreezePositionY) != 0) continue;
                solid ??= Host.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled && !c.isTrigger).ToArray();
                var own = body.GetComponentsInChildren<Collider>().Where(c => c.enabled && !c.isTrigger).ToArray();
                body.velocity += Vector3.down * 9.81f * step;
                float drop = -body.velocity.y * step;
                if (own.Length == 0) { body.transform.position += Vector3.down * drop; continue; }
                Bounds box = own[0].bounds;
                foreach (var c in own) box.Encapsulate(c.bounds);
                var others = solid.Where(o => !own.Contains(o) && o.attachedRigidbody != body).ToArray();
                var under = others.Where(o => o.bounds.max.y <= box.min.y + 1e-4f && o.bounds.max.y > box.min.y - drop && Overlap(o.bounds, box, false)).ToArray();
                if (under.Length > 0)
                {
                    float top = under.Max(o => o.bounds.max.y);
                    under = under.Where(o => o.bounds.max.y > top - 1e-3f).ToArray();
                    drop = box.min.y - top;
                    body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
                }
                body.transform.position += Vector3.down * drop;
                float middle = body.transform.position.x;
                if (under.Length == 0 || under.Any(o => (o.attachedRigidbody == null || o.attachedRigidbody.isKinematic) && o.bounds.min.x <= middle && middle <= o.bounds.max.x) ||
                    under.Any(o => o.bounds.center.x < middle) && under.Any(o => o.bounds.center.x > middle)) continue;
                var roll = Vector3.right * (under[0].bounds.center.x > middle ? -3f : 3f) * step;
                box = new Bounds(box.center + Vector3.down * drop, box.size);
                var rolled = new Bounds(box.center + roll, box.size);
                if (!others.Any(o => Overlap(o.bounds, rolled, true) && !Overlap(o.bounds, box, true))) body.transform.position += roll;
            }
        }

        // Whether two boxes overlap (by more than a thousandth), across (x and z) or in all three axes.
        static bool Overlap(Bounds a, Bounds b, bool inHeight) =>
            a.min.x < b.max.x - 1e-3f && b.min.x < a.max.x - 1e-3f && a.min.z < b.max.z - 1e-3f && b.min.z < a.max.z - 1e-3f &&
            (!inHeight || a.min.y < b.max.y - 1e-3f && b.min.y < a.max.y - 1e-3f);
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType { get; set; }
        public RigidbodyConstraints2D constraints { get; set; }
    }

    public class PhysicMaterial : Object
    {
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public PhysicMaterial material { get; set; }
        public PhysicMaterial sharedMaterial { get => material; set => material = value; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        // The world box around a local box of this object (turned, scaled).
        protected Bounds WorldBox(Vector3 center, Vector3 size)
        {
            Vector3 extents = Vector3.zero;
            for (int axis = 0; axis < 3; axis++)
            {
                var half = Vector3.zero;
                half[axis] = size[axis] / 2f;
                var world = transform.TransformVector(half);
                extents += new Vector3(Mathf.Abs(world.x), Mathf.Abs(world.y), Mathf.Abs(world.z));
            }
            return new Bounds(transform.TransformPoint(center), extents * 2f);
        }

        // The ray against this collider's bounding box (slab test); as Unity's, it meets no collider it starts inside.
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            if (!enabled) return false;
            Bounds box = bounds;
            float near = 0f, far = maxDistance;
            int axisHit = -1;
            for (int axis = 0; axis < 3; axis++)
            {
                float origin = ray.origin[axis], direction = ray.direction[axis];
                float min = box.min[axis], max = box.max[axis];
                if (Mathf.Approximately(direction, 0f))
                {
                    if (origin < min || origin > max) return false;
                    continue;
                }
                float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
                if (t1 > t2) { float swap = t1; t1 = t2; t2 = swap; }
                if (t1 > near) { near = t1; axisHit = axis; }
                if (t2 < far) far = t2;
                if (near > far) return false;
            }
            if (axisHit < 0) return false;
            var normal = Vector3.zero;
            normal[axisHit] = ray.direction[axisHit] > 0 ? -1f : 1f;
            hitInfo = new RaycastHit { point = ray.GetPoint(near), normal = normal, distance = near, collider = this };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds => WorldBox(center, size);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * 2f * radius * MaxScale(transform.lossyScale));
        internal static float MaxScale(Vector3 s) => Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
        public override Bounds bounds
        {
            get
            {
                Vector3 size = Vector3.one * 2f * radius;
                size[direction] = Mathf.Max(height, 2f * radius);
                return WorldBox(center, size);
            }
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public override Bounds bounds => sharedMesh == null ? base.bounds : WorldBox(sharedMesh.bounds.center, sharedMesh.bounds.size);
    }

    public class CharacterController : Collider
    {
        public Vector3 velocity { get; private set; }
        /// <summary>
        /// Nothing ever sets isGrounded, so it stays false, whereas Unity's is true when the last
        /// Move touched something below.
        /// </summary>
        public bool isGrounded { get; private set; }

        // Nothing collides, so a move goes the whole way.
        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
            return CollisionFlags.None;
        }

        public bool SimpleMove(Vector3 speed)
        {
            // As in Unity, the y of speed is dropped, but no gravity is added here, whereas
            // Unity's SimpleMove applies gravity itself.
            Move(new Vector3(speed.x, 0, speed.z) * Time.deltaTime);
            return isGrounded;
        }
    }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class ConstantForce : Behaviour
    {
        /// <summary>
        /// The force is only stored and Fall never reads it, whereas Unity adds it to the rigidbody
        /// every physics step.
        /// </summary>
        public Vector3 force { get; set; }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // The size takes only scale, not rotation, so a turned box keeps its unturned
                // extent. Unity's bounds grow to hold the turned box.
                return new Bounds(transform.TransformPoint(offset), new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), 0));
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        public override Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.one * 2f * radius * SphereCollider.MaxScale(transform.lossyScale));
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider?.gameObject;
        public Transform transform => collider?.transform;
        public Vector3 relativeVelocity { get; internal set; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    // A ray meets the bounds of the enabled colliders of the active objects (a 3D ray not those it
    // starts in, as Unity's), nearest first, within its distance and layer mask.
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            var hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default;
            return hits.Length > 0;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, DefaultRaycastLayers);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);

        public static RaycastHit[] RaycastAll(Ray ray) => RaycastAll(ray, Mathf.Infinity);
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) => RaycastAll(ray, maxDistance, DefaultRaycastLayers);
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) => RaycastAll(new Ray(origin, direction), maxDistance);

        static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (var go in Host.SceneObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (var collider in go.GetComponents<Collider>())
                    if (collider.Raycast(ray, out RaycastHit hit, maxDistance)) hits.Add(hit);
            }
            // Sorting by distance goes beyond Unity, whose RaycastAll returns its hits in no set
            // order.
            return hits.OrderBy(h => h.distance).ToArray();
        }

        /// <summary>
        /// This is always empty here, whereas Unity's returns the colliders touching or inside the
        /// sphere.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) => new Collider[0];

        /// <summary>
        /// This always returns false with zero outputs here, whereas Unity's reports whether the
        /// two colliders overlap and how far to push them apart.
        /// </summary>
        public static bool ComputePenetration(Collider colliderA, Vector3 positionA, Quaternion rotationA, Collider colliderB, Vector3 positionB, Quaternion rotationB, out Vector3 direction, out float distance)
        {
            direction = Vector3.zero; distance = 0f;
            return false;
        }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => Raycast(origin, direction, distance, DefaultRaycastLayers);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hits = RaycastAll(origin, direction, distance, layerMask);
            return hits.Length > 0 ? hits[0] : default;
        }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) => RaycastAll(origin, direction, Mathf.Infinity, DefaultRaycastLayers);

        // A 3D ray against the 2D colliders, each met where the ray crosses its plane; the nearest first.
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance, int layerMask)
        {
            RaycastHit2D nearest = default;
            float nearestAt = distance;
            foreach (var go in Host.SceneObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (var collider in go.GetComponents<Collider2D>())
                {
                    Bounds box = collider.bounds;
                    if (!collider.enabled || Mathf.Approximately(ray.direction.z, 0f)) continue;
                    float at = (box.center.z - ray.origin.z) / ray.direction.z;
                    Vector3 point = ray.GetPoint(at);
                    if (at < 0 || at > nearestAt || point.x < box.min.x || point.x > box.max.x || point.y < box.min.y || point.y > box.max.y) continue;
                    nearest = new RaycastHit2D { collider = collider };
                    nearestAt = at;
                }
            }
            return nearest;
        }

        // A ray in the plane (a point where it has no direction) against each collider's bounds; one that starts in a collider
        // meets it at its start.
        static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hits = new List<(RaycastHit2D hit, float at)>();
            direction = direction.normalized;
            foreach (var go in Host.SceneObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (var collider in go.GetComponents<Collider2D>())
                {
                    if (!collider.enabled) continue;
                    Bounds box = collider.bounds;
                    float near = 0f, far = distance;
                    for (int axis = 0; axis < 2 && near <= far; axis++)
                    {
                        if (Mathf.Approximately(direction[axis], 0f))
                        {
                            if (origin[axis] < box.min[axis] || origin[axis] > box.max[axis]) far = -1f;
                            continue;
                        }
                        float t1 = (box.min[axis] - origin[axis]) / direction[axis], t2 = (box.max[axis] - origin[axis]) / direction[axis];
                        near = Mathf.Max(near, Mathf.Min(t1, t2));
                        far = Mathf.Min(far, Mathf.Max(t1, t2));
                    }
                    if (near <= far) hits.Add((new RaycastHit2D { collider = collider }, near));
                }
            }
            return hits.OrderBy(h => h.at).Select(h => h.hit).ToArray();
        }
    }
}
