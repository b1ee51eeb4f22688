// Stand-in for UnityEngine's physics: bodies move by velocity, box overlaps give collision/trigger messages, raycasts test the same boxes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Rigidbody() { Physics.EnsureRegistered(); }
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool useGravity { get; set; } = true;
        public bool detectCollisions { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        public bool freezeRotation
        {
            get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
            set { constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation; }
        }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        /// <summary>
        /// The transform moves at once, unlike Unity, which applies MovePosition during the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = position; }
        public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        public bool Intersects(Bounds b)
        {
            Vector3 a0 = min, a1 = max, b0 = b.min, b1 = b.max;
            return a0.x < b1.x && a1.x > b0.x && a0.y < b1.y && a1.y > b0.y && a0.z < b1.z && a1.z > b0.z;
        }
    }

    // Every collider is an axis-aligned box: the transform's position plus the scaled center, the scaled size; rotation is ignored.
    public class Collider : Component
    {
        public Collider() { Physics.EnsureRegistered(); }
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 size = Vector3.Scale(LocalSize, s);
                return new Bounds(transform.position + Vector3.Scale(LocalCenter, s), new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public struct LayerMask
    {
        // The project's layers, one list: Unity's built-ins, then the game's own from 8 on.
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Player", "Opponent", "AmmoCollidable" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }

    public static class Physics
    {
        sealed class PairComparer : IEqualityComparer<(Collider, Collider)>
        {
            public bool Equals((Collider, Collider) x, (Collider, Collider) y)
            {
                return ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2) || ReferenceEquals(x.Item1, y.Item2) && ReferenceEquals(x.Item2, y.Item1);
            }
            public int GetHashCode((Collider, Collider) p) { return RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2); }
        }
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>(new PairComparer());

        // Engine.Reset clears the event, so every new body or collider subscribes again (at most once).
        internal static void EnsureRegistered()
        {
            Engine.PhysicsStep -= Step;
            Engine.PhysicsStep += Step;
        }

        static void Step()
        {
            float dt = Time.fixedDeltaTime;
            // A body moves only by velocity times fixedDeltaTime, with frozen axes zeroed.
            // Gravity, drag, angular velocity and collision response are not simulated, so
            // overlapping bodies pass through each other, unlike Unity.
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                Vector3 v = body.velocity;
                RigidbodyConstraints k = body.constraints;
                if ((k & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
                if ((k & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
                if ((k & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
                if (v != Vector3.zero) body.transform.position += v * dt;
            }

            var colliders = Object.FindObjectsOfType<Collider>()
                .Select(c => (c, body: c.attachedRigidbody, box: c.bounds))
                .Where(e => e.body == null || e.body.detectCollisions).ToList();
            var now = new HashSet<(Collider, Collider)>(new PairComparer());
            var entered = new List<(Collider, Collider, Vector3)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i]; var b = colliders[j];
                    if (ReferenceEquals(a.body, b.body)) continue; // no body, or one body: no contact, as in Unity
                    if (!a.box.Intersects(b.box)) continue;
                    now.Add((a.c, b.c));
                    if (!touching.Contains((a.c, b.c)))
                    {
                        Vector3 lo = Max(a.box.min, b.box.min), hi = Min(a.box.max, b.box.max);
                        entered.Add((a.c, b.c, (lo + hi) * 0.5f));
                    }
                }
            var parted = touching.Where(p => !now.Contains(p)).ToList();
            touching = now;
            // Only enter and exit messages are sent, unlike Unity, which also sends
            // OnCollisionStay and OnTriggerStay while contact lasts.
            foreach (var (a, b, point) in entered)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                Deliver(a, b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger, point);
                Deliver(b, a, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger, point);
            }
            foreach (var (a, b) in parted)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                Vector3 point = (a.transform.position + b.transform.position) * 0.5f;
                Deliver(a, b, trigger ? "OnTriggerExit" : "OnCollisionExit", trigger, point);
                Deliver(b, a, trigger ? "OnTriggerExit" : "OnCollisionExit", trigger, point);
            }
        }

        // Sends the message to the object carrying the collider and, as Unity does, to its rigidbody's object.
        static void Deliver(Collider self, Collider other, string message, bool trigger, Vector3 point)
        {
            if (self == null || !self.gameObject.activeInHierarchy) return;
            Rigidbody otherBody = other.attachedRigidbody;
            object arg = trigger ? (object)other : new Collision
            {
                collider = other,
                gameObject = otherBody != null ? otherBody.gameObject : other.gameObject,
                contacts = new[] { new ContactPoint { point = point } }
            };
            GameObject first = self.gameObject;
            first.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != first && body.gameObject.activeInHierarchy)
                body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }
        static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }

        // Nearest box that the ray enters within maxDistance, on a layer in the mask; a box the ray starts inside is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            EnsureRegistered();
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = float.PositiveInfinity;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds box = c.bounds;
                float t0 = 0f, t1 = maxDistance;
                if (!Slab(origin.x, d.x, box.min.x, box.max.x, ref t0, ref t1) || !Slab(origin.y, d.y, box.min.y, box.max.y, ref t0, ref t1)
                    || !Slab(origin.z, d.z, box.min.z, box.max.z, ref t0, ref t1)) continue;
                if (t0 <= 0f || t0 >= best) continue;
                best = t0;
                hitInfo = new RaycastHit { collider = c, point = origin + d * t0 };
            }
            return hitInfo.collider != null;
        }

        static bool Slab(float o, float d, float lo, float hi, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-9f) return o >= lo && o <= hi;
            float a = (lo - o) / d, b = (hi - o) / d;
            if (a > b) { float s = a; a = b; b = s; }
            t0 = Math.Max(t0, a);
            t1 = Math.Min(t1, b);
            return t0 <= t1;
        }
    }
}
