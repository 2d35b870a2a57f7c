// Stand-in for the Unity engine (not the engine itself): colliders, Rigidbody, joints and queries.
// There is no simulation: Rigidbody keeps velocity (forces change it, nothing integrates it),
// MovePosition moves at once. Raycast/OverlapSphere work on the colliders' world bounds
// (axis-aligned: transform position + center and size scaled by lossyScale, rotation ignored).
// Collision and trigger messages come from the host (PhysicsMessages).
// A joint with breakForce 0 breaks (is destroyed) at the next physics step.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2 }
    public enum QueryTriggerInteraction { UseGlobal, Ignore }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.Scale(Vector3.one, Abs(transform.lossyScale)));
        internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
        internal Bounds Local(Vector3 center, Vector3 size) =>
            new Bounds(transform.position + Vector3.Scale(center, transform.lossyScale), Vector3.Scale(size, Abs(transform.lossyScale)));

        internal virtual bool RayHit(Ray ray, out float distance, out Vector3 normal)
        {
            var b = bounds; normal = Vector3.zero;
            if (b.Contains(ray.origin) || !b.IntersectRay(ray, out distance)) { distance = 0; return false; }
            var p = ray.GetPoint(distance) - b.center;   // face normal: the axis the hit point is furthest out on
            int axis = 0; float best = -1;
            for (int i = 0; i < 3; i++) { float e = b.extents[i] > 0 ? Math.Abs(p[i]) / b.extents[i] : 0; if (e > best) { best = e; axis = i; } }
            normal[axis] = Math.Sign(p[axis]);
            return true;
        }
        internal virtual bool Overlaps(Vector3 c, float r) => bounds.SqrDistance(c) <= r * r;
        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            if (!RayHit(ray, out var d, out var n) || d > maxDistance) return false;
            hit = new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = this };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds => Local(center, size);
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        /// <summary>0 = X, 1 = Y, 2 = Z.</summary>
        public int direction { get; set; } = 1;
        public override Bounds bounds
        {
            get { var s = Vector3.one * (2 * radius); s[direction] = Math.Max(height, 2 * radius); return Local(center, s); }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform => collider ? collider.transform : null;
    }

    /// <summary>A collision as the receiving object sees it: everything here is about the other collider.</summary>
    public class Collision
    {
        public Collision(Collider other) { collider = other; }
        public Collider collider { get; }
        public GameObject gameObject => collider ? collider.gameObject : null;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        Vector3 Delta(Vector3 f, ForceMode mode) => mode switch
        {
            ForceMode.Impulse => f / mass,
            ForceMode.VelocityChange => f,
            _ => f * Time.fixedDeltaTime / mass,
        };
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { if (!isKinematic) velocity += Delta(force, mode); }
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) => AddForce(force, mode);
        public void MovePosition(Vector3 p) => transform.position = p;
    }

    public class ConstantForce : Behaviour
    {
        public Vector3 force { get; set; }
    }

    public struct SoftJointLimit
    {
        public float limit { get; set; }
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
        public float breakForce { get; set; } = float.PositiveInfinity;
    }
    public class CharacterJoint : Joint
    {
        public SoftJointLimit lowTwistLimit { get; set; }
        public SoftJointLimit highTwistLimit { get; set; }
        public SoftJointLimit swing1Limit { get; set; }
        public SoftJointLimit swing2Limit { get; set; }
        public bool enableProjection { get; set; }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;
        public static bool queriesHitTriggers { get; set; } = true;

        // Enabled colliders on active scene objects (assets excluded) in the mask.
        static IEnumerable<Collider> Candidates(int mask, QueryTriggerInteraction q) =>
            Object.FindObjectsOfType<Collider>().Where(c => c.enabled && (mask & (1 << c.gameObject.layer)) != 0
                && (!c.isTrigger || q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers));

        /// <summary>Nearest hit; colliders the ray starts inside are not hit (as Unity).</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            hitInfo = default;
            var hits = RaycastAll(new Ray(origin, direction), maxDistance, layerMask, q);
            if (hits.Length == 0) return false;
            hitInfo = hits[0];
            return true;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, q);

        /// <summary>All hits, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var list = new List<RaycastHit>();
            if (ray.direction.sqrMagnitude == 0) return list.ToArray();
            foreach (var c in Candidates(layerMask, q))
                if (c.Raycast(ray, out var h, maxDistance)) list.Add(h);
            return list.OrderBy(h => h.distance).ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers,
            QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Candidates(layerMask, q).Where(c => c.Overlaps(position, radius)).ToArray();

        /// <summary>No effect: nothing is simulated.</summary>
        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true) { }

        /// <summary>Each physics step: a joint whose breakForce is 0 gives way to any load, so it breaks and is destroyed.</summary>
        internal static void BreakJoints()
        {
            foreach (var joint in Object.FindObjectsOfType<Joint>())
                if (joint.breakForce <= 0) Object.Destroy(joint);
        }
    }

    /// <summary>Stand-in only: the host's way to deliver trigger and collision messages.</summary>
    public static class PhysicsMessages
    {
        /// <summary>OnTriggerEnter (or OnTriggerExit) to each active, enabled script on either object, with the other's collider; only between two active objects.</summary>
        public static void Trigger(Collider a, Collider b, bool enter)
        {
            string m = enter ? "OnTriggerEnter" : "OnTriggerExit";
            if (Active(a) && Active(b)) { Deliver(a, m, b); Deliver(b, m, a); }
        }
        /// <summary>OnCollisionEnter to each active, enabled script on either object, with a Collision about the other; only between two active objects.</summary>
        public static void Collide(Collider a, Collider b)
        {
            if (Active(a) && Active(b)) { Deliver(a, "OnCollisionEnter", new Collision(b)); Deliver(b, "OnCollisionEnter", new Collision(a)); }
        }
        static bool Active(Collider c) => c && c.gameObject.activeInHierarchy;
        static void Deliver(Collider to, string message, object arg)
        {
            foreach (var mb in to.GetComponents<MonoBehaviour>())
                if (mb && mb.isActiveAndEnabled) EngineLoop.Send(mb, message, arg, true);
        }
    }
}
