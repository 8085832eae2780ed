// Stand-in for the Unity engine's physics: rigidbodies integrated every fixed step, box colliders for queries.
// There is no collision detection: the host sends OnCollision*/OnTrigger* messages itself. A body is only kept
// from sinking into static colliders (pushed out along the axis of least penetration, no messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps static lists of bodies and colliders that fill and empty as the components are added
    /// or removed. The host's Simulate steps each live body and then pushes any non-kinematic one
    /// out of the overlapping static boxes. The ray, line and sphere queries read the same collider
    /// list and test each live collider's box.
    /// </summary>
    public enum ForceMode { Force, Acceleration, Impulse }

    public class Rigidbody : Component
    {
        internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        public float mass = 1f, drag;
        public Vector3 velocity;
        public bool useGravity = true, isKinematic;
        Vector3 accel;

        internal override void OnAdded() { bodies.Add(this); }
        internal override void OnRemoved() { bodies.Remove(this); }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            float m = mass > 0 ? mass : 1f;
            switch (mode)
            {
                case ForceMode.Force: accel += force / m; break;
                case ForceMode.Acceleration: accel += force; break;
                case ForceMode.Impulse: velocity += force / m; break;
                // Unity's ForceMode also has VelocityChange, which this stub's enum lacks; any
                // other value cast to ForceMode lands here and is added straight to velocity, as
                // Unity does for VelocityChange.
                default: velocity += force; break;
            }
        }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 d = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
            float dist = Vector3.Distance(transform.position, explosionPosition);
            if (explosionRadius > 0 && dist > explosionRadius) return;
            float k = explosionRadius > 0 ? 1f - dist / explosionRadius : 1f;
            AddForce((d.sqrMagnitude > 0 ? d.normalized : Vector3.up) * explosionForce * k, mode);
        }

        internal void Integrate(float dt)
        {
            if (isKinematic) { accel = Vector3.zero; return; }
            velocity += accel * dt;
            if (useGravity) velocity += Physics.gravity * dt;
            velocity *= Math.Max(0f, 1f - drag * dt);
            accel = Vector3.zero;
            transform.position += velocity * dt;
        }
    }

    public class Collider : Component
    {
        internal static readonly List<Collider> colliders = new List<Collider>();
        public bool enabled = true, isTrigger;
        internal override void OnAdded() { colliders.Add(this); }
        internal override void OnRemoved() { colliders.Remove(this); }

        /// <summary>
        /// The box is axis-aligned and sized by lossyScale around the transform position. Rotation
        /// is ignored, and no collider here has a center or size, unlike Unity, where a box
        /// collider turns with its transform.
        /// </summary>
        internal void Box(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.position, h = Abs(transform.lossyScale) * 0.5f;
            min = c - h; max = c + h;
        }
        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
        internal bool Live(int mask) { return enabled && gameObject.activeInHierarchy && ((mask >> gameObject.layer) & 1) != 0; }
    }

    public class BoxCollider : Collider { }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collision(Collider collider, Vector3 relativeVelocity, Vector3 point)
        {
            this.collider = collider;
            this.relativeVelocity = relativeVelocity;
            contacts = new[] { new ContactPoint { point = point } };
        }
        public Collider collider { get; private set; }
        public Vector3 relativeVelocity { get; private set; }
        public ContactPoint[] contacts { get; private set; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2), AllLayers = -1;
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        internal static void Simulate(float dt)
        {
            foreach (var rb in Rigidbody.bodies.ToArray())
            {
                if (rb.destroyed || !rb.gameObject.activeInHierarchy) continue;
                rb.Integrate(dt);
                if (!rb.isKinematic) Resolve(rb);
            }
        }

        static Rigidbody Owner(Collider c)
        {
            for (var t = c.transform; t != null; t = t.parent) { var rb = t.GetComponent<Rigidbody>(); if (rb != null) return rb; }
            return null;
        }

        static void Resolve(Rigidbody rb)
        {
            var mine = Collider.colliders.FindAll(c => !c.isTrigger && c.Live(AllLayers) && Owner(c) == rb);
            if (mine.Count == 0) return;
            var statics = Collider.colliders.FindAll(c => !c.isTrigger && c.Live(AllLayers) && Owner(c) == null);
            foreach (var a in mine)
                foreach (var b in statics)
                {
                    a.Box(out var amin, out var amax);
                    b.Box(out var bmin, out var bmax);
                    Vector3 push = Vector3.zero;
                    float best = float.PositiveInfinity;
                    for (int i = 0; i < 3; i++)
                    {
                        float alo = Get(amin, i), ahi = Get(amax, i), blo = Get(bmin, i), bhi = Get(bmax, i);
                        if (ahi <= blo || bhi <= alo) { best = -1; break; }
                        float up = bhi - alo, down = ahi - blo;
                        float d = (alo + ahi) > (blo + bhi) ? up : -down;
                        if (Math.Abs(d) < best) { best = Math.Abs(d); push = Vector3.zero; Set(ref push, i, d); }
                    }
                    if (best <= 0 || float.IsInfinity(best)) continue;
                    rb.transform.position += push;
                    Vector3 n = push.normalized;
                    float vn = Vector3.Dot(rb.velocity, n);
                    if (vn < 0) rb.velocity -= n * vn;
                }
        }
        static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
        static void Set(ref Vector3 v, int i, float f) { if (i == 0) v.x = f; else if (i == 1) v.y = f; else v.z = f; }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            Vector3 d = direction.normalized;
            if (d.sqrMagnitude == 0) return false;
            bool any = false;
            foreach (var c in Collider.colliders)
            {
                if (!c.Live(layerMask)) continue;
                c.Box(out var min, out var max);
                if (Slab(origin, d, min, max, out float t, out Vector3 n) && t <= distance && (!any || t < hitInfo.distance))
                {
                    any = true;
                    hitInfo = new RaycastHit { point = origin + d * t, normal = n, distance = t, collider = c };
                }
            }
            return any;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            var list = new List<Collider>();
            foreach (var c in Collider.colliders)
            {
                if (!c.Live(layerMask)) continue;
                c.Box(out var min, out var max);
                Vector3 q = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
                if ((q - position).sqrMagnitude <= radius * radius) list.Add(c);
            }
            return list.ToArray();
        }

        // Ray against an axis-aligned box; a ray that starts inside the box does not hit it (as in Unity).
        static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float tHit, out Vector3 normal)
        {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1; float sign = 0;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                if (Math.Abs(di) < 1e-12f) { if (oi < lo || oi > hi) { tHit = 0; normal = Vector3.zero; return false; } continue; }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                float s = -1;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1; }
                if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
                if (t2 < tmax) tmax = t2;
            }
            normal = axis == 0 ? new Vector3(sign, 0, 0) : axis == 1 ? new Vector3(0, sign, 0) : new Vector3(0, 0, sign);
            tHit = tmin;
            return axis >= 0 && tmin <= tmax && tmin >= 0;
        }
    }
}
