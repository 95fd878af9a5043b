// Stand-in for the game engine (UnityEngine): plain physics — rigidbodies move by velocity, box overlaps send trigger and collision messages unless the collision matrix ignores the two layers; the one response is a moving body's solid box pushed out of a static solid box, with no other forces.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public RigidbodyConstraints constraints;

        /// <summary>
        /// Only velocity moves the body here, with no gravity, drag or rotation, unlike the engine,
        /// where a non-kinematic rigidbody falls under gravity by default.
        /// </summary>
        internal void Step(float dt)
        {
            Vector3 d = velocity * dt;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) d.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) d.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) d.z = 0f;
            transform.position += d;
        }
    }

    internal struct Bounds
    {
        public Vector3 min, max;
        public bool Intersects(Bounds o)
        {
            return min.x < o.max.x && max.x > o.min.x && min.y < o.max.y && max.y > o.min.y && min.z < o.max.z && max.z > o.min.z;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(true); } }
        internal virtual Bounds bounds { get { Vector3 p = transform.position; return new Bounds { min = p, max = p }; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        // World bounds: the box's eight corners through the transform, axis-aligned.
        internal override Bounds bounds
        {
            get
            {
                var b = new Bounds { min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue };
                for (int i = 0; i < 8; i++)
                {
                    var c = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                    Vector3 p = transform.TransformPoint(center + Vector3.Scale(c, size));
                    b.min = new Vector3(Mathf.Min(b.min.x, p.x), Mathf.Min(b.min.y, p.y), Mathf.Min(b.min.z, p.z));
                    b.max = new Vector3(Mathf.Max(b.max.x, p.x), Mathf.Max(b.max.y, p.y), Mathf.Max(b.max.z, p.z));
                }
                return b;
            }
        }
    }

    public struct ContactPoint
    {
        public Collider thisCollider { get; internal set; }
        public Collider otherCollider { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.attachedRigidbody ? collider.attachedRigidbody.transform : collider.transform; } }
        public ContactPoint[] contacts { get; internal set; }
    }

    public static class Physics
    {
        // Overlapping pairs after the last step, and whether each began as a trigger pair.
        internal static readonly Dictionary<(Collider, Collider), bool> pairs = new Dictionary<(Collider, Collider), bool>();
        static readonly bool[,] ignored = new bool[32, 32];

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) { ignored[layer1, layer2] = ignored[layer2, layer1] = ignore; }

        internal static void Step(float dt)
        {
            var colliders = new List<Collider>();
            foreach (GameObject go in StandIn.objects.ToArray())
            {
                if (!go.live) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Rigidbody rb && !rb.isKinematic) rb.Step(dt);
                    if (c is Collider col && col.enabled) colliders.Add(col);
                }
            }
            var now = new HashSet<(Collider, Collider)>();
            var bounds = new Bounds[colliders.Count];
            var bodies = new Rigidbody[colliders.Count];
            for (int i = 0; i < colliders.Count; i++)
            {
                bounds[i] = colliders[i].bounds;
                bodies[i] = colliders[i].attachedRigidbody;
            }
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = bodies[i], rb = bodies[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    // As the engine: a trigger needs a rigidbody on one side, a collision a moving (non-kinematic) one.
                    if (ra == rb || ignored[a.gameObject.layer, b.gameObject.layer] || (trigger ? !ra && !rb : !(ra && !ra.isKinematic) && !(rb && !rb.isKinematic))) continue;
                    if (!bounds[i].Intersects(bounds[j])) continue;
                    now.Add((a, b));
                    if (!trigger && (!ra || !rb)) PushOut(ra ? ra : rb, ra ? a : b, ra ? b : a);
                }
            foreach (var pair in new List<(Collider, Collider)>(pairs.Keys))
            {
                if (now.Contains(pair)) continue;
                bool trigger = pairs[pair];
                pairs.Remove(pair);
                // A collision pair that ends sends no OnCollisionExit here, and no pair ever gets
                // a Stay message, unlike the engine, which sends both.
                if (!trigger) continue;
                Collider a = pair.Item1, b = pair.Item2;
                if (a && a.gameObject.live) Send(a, "OnTriggerExit", b);
                if (b && b.gameObject.live) Send(b, "OnTriggerExit", a);
            }
            foreach (var pair in now)
            {
                if (pairs.ContainsKey(pair)) continue;
                Collider a = pair.Item1, b = pair.Item2;
                bool trigger = a.isTrigger || b.isTrigger;
                pairs[pair] = trigger;
                if (trigger)
                {
                    Send(a, "OnTriggerEnter", b);
                    Send(b, "OnTriggerEnter", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter", Hit(a, b));
                    Send(b, "OnCollisionEnter", Hit(b, a));
                }
            }
        }

        // A moving body's solid box leaves a static solid box along the axis where the two overlap least, and stops along it.
        static void PushOut(Rigidbody body, Collider moving, Collider solid)
        {
            Bounds m = moving.bounds, s = solid.bounds;
            if (!m.Intersects(s)) return;
            int axis = 0;
            float push = float.MaxValue;
            for (int k = 0; k < 3; k++)
            {
                float up = s.max[k] - m.min[k], down = m.max[k] - s.min[k];
                if (Mathf.Min(up, down) < Mathf.Abs(push))
                {
                    axis = k;
                    push = up < down ? up : -down;
                }
            }
            Vector3 d = Vector3.zero, v = body.velocity;
            d[axis] = push;
            v[axis] = 0f;
            body.transform.position += d;
            body.velocity = v;
        }

        static Collision Hit(Collider self, Collider other)
        {
            return new Collision { collider = other, contacts = new[] { new ContactPoint { thisCollider = self, otherCollider = other } } };
        }

        // To the collider's own object and to its rigidbody's object when that is another one.
        static void Send(Collider to, string message, object arg)
        {
            Rigidbody rb = to.attachedRigidbody;
            Deliver(to.gameObject, message, arg);
            if (rb && rb.gameObject != to.gameObject) Deliver(rb.gameObject, message, arg);
        }

        // Disabled behaviours get these too, as in the engine.
        static void Deliver(GameObject go, string message, object arg)
        {
            if (!go.live) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) StandIn.Send(mb, message, arg, true);
        }
    }
}
