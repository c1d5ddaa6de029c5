// Stand-in for the Unity 4 engine (not Unity's code): plain box physics and the camera. A collider is an
// axis-aligned box (centre = world position, half extents = size * |world scale| / 2 on x and y);
// rigidbodies move by velocity and bounce off colliders that have none; overlaps raise trigger / collision messages; raycasts pick the box under the
// ray's x/y nearest the camera (lowest z). The camera maps one screen pixel to one world unit, its position
// being the world point of the screen's bottom-left corner.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only Impulse is defined here. Unity's ForceMode also has Force, Acceleration and
    /// VelocityChange.
    /// </summary>
    public enum ForceMode { Impulse = 1 }

    public class Collider : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        [SerializeField] internal bool m_IsTrigger;
        [SerializeField] internal Vector3 m_Size = Vector3.one;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
        public Vector3 size { get => m_Size; set => m_Size = value; }

        internal bool Eligible => !m_destroyed && !beingDestroyed && m_Enabled && m_gameObject.Live;

        internal void Box(out Vector3 c, out Vector3 e)
        {
            Vector3 s = transform.lossyScale;
            c = transform.position;
            e = new Vector3(m_Size.x * Math.Abs(s.x) / 2f, m_Size.y * Math.Abs(s.y) / 2f, m_Size.z * Math.Abs(s.z) / 2f);
        }

        internal bool Hit(Ray ray, out RaycastHit hit)
        {
            hit = default;
            Box(out Vector3 c, out Vector3 e);
            Vector3 o = ray.origin;
            if (Math.Abs(o.x - c.x) > e.x || Math.Abs(o.y - c.y) > e.y) return false;
            float front = c.z - e.z;
            hit.m_collider = this;
            hit.point = new Vector3(o.x, o.y, front);
            hit.distance = Math.Abs(front - o.z);
            return true;
        }

        /// <summary>
        /// This stub ignores the distance and the ray's direction, so a box behind the origin or
        /// past the distance still counts as hit. Unity's Collider.Raycast reports only hits along
        /// the ray within that distance.
        /// </summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            if (Eligible && Hit(ray, out hitInfo)) return true;
            hitInfo = default;
            return false;
        }

        internal Rigidbody AttachedRigidbody
        {
            get
            {
                for (Transform t = transform; !(t is null); t = t.m_parent)
                {
                    Rigidbody r = t.m_gameObject.GetComponent<Rigidbody>();
                    if (!(r is null)) return r;
                }
                return null;
            }
        }
    }

    public class Rigidbody : Component
    {
        [SerializeField] internal float m_Mass = 1f;
        [SerializeField] internal bool m_IsKinematic;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }

        /// <summary>
        /// The mode is ignored, and kinematic bodies get the push too. Unity applies no force to a
        /// kinematic rigidbody.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            float m = m_Mass > 0f ? m_Mass : 1f;
            velocity += force / m; // an impulse, the only mode there is
        }
    }

    public class Collision
    {
        internal Collider m_collider;
        public GameObject gameObject => m_collider.m_gameObject;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        internal static readonly Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

        static (Collider, Collider) Key(Collider a, Collider b) => a.instanceId < b.instanceId ? (a, b) : (b, a);

        public static void IgnoreCollision(Collider collider1, Collider collider2) => IgnoreCollision(collider1, collider2, true);
        internal static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
        {
            if (collider1 is null || collider2 is null) return;
            var k = Key(collider1, collider2);
            if (ignore) { ignored.Add(k); contacts.Remove(k); }
            else ignored.Remove(k);
        }

        static List<Collider> Colliders()
        {
            var list = new List<Collider>();
            foreach (Component c in Engine.components.ToArray())
                if (c is Collider col && col.Eligible) list.Add(col);
            return list;
        }

        static RaycastHit[] Hits(Ray ray)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Colliders())
                if (c.Hit(ray, out RaycastHit h)) hits.Add(h);
            hits.Sort((a, b) => a.point.z.CompareTo(b.point.z));
            return hits.ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);
        /// <summary>
        /// The distance is ignored here, unlike Unity, which does not report a hit farther away
        /// than the distance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            RaycastHit[] hits = Hits(ray);
            hitInfo = hits.Length > 0 ? hits[0] : default;
            return hits.Length > 0;
        }
        /// <summary>
        /// Direction and distance are ignored, and the hits come back sorted by z. Unity's
        /// RaycastAll casts along the direction up to the distance and returns the hits in no
        /// guaranteed order.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) => Hits(new Ray(origin, direction));

        static bool Related(Collider a, Collider b)
        {
            if (ReferenceEquals(a.m_gameObject, b.m_gameObject)) return true;
            for (Transform t = a.transform.m_parent; !(t is null); t = t.m_parent) if (ReferenceEquals(t, b.transform)) return true;
            for (Transform t = b.transform.m_parent; !(t is null); t = t.m_parent) if (ReferenceEquals(t, a.transform)) return true;
            Rigidbody ra = a.AttachedRigidbody;
            return !(ra is null) && ReferenceEquals(ra, b.AttachedRigidbody);
        }

        static bool Overlap(Collider a, Collider b)
        {
            a.Box(out Vector3 ca, out Vector3 ea);
            b.Box(out Vector3 cb, out Vector3 eb);
            // Only x and y are compared, so two boxes overlap whatever their z. Unity tests all
            // three axes.
            return Math.Abs(ca.x - cb.x) < ea.x + eb.x && Math.Abs(ca.y - cb.y) < ea.y + eb.y;
        }

        static void Notify(Collider a, Collider b, bool trigger, string phase)
        {
            if (trigger)
            {
                if (a.Eligible) Engine.SendMessage(a.m_gameObject, "OnTrigger" + phase, b, true, false);
                if (b.Eligible) Engine.SendMessage(b.m_gameObject, "OnTrigger" + phase, a, true, false);
            }
            else
            {
                if (a.Eligible) Engine.SendMessage(a.m_gameObject, "OnCollision" + phase, new Collision { m_collider = b }, true, false);
                if (b.Eligible) Engine.SendMessage(b.m_gameObject, "OnCollision" + phase, new Collision { m_collider = a }, true, false);
            }
        }

        /// <summary>A moving body that runs into a collider with no body of its own bounces off it: its velocity
        /// turns back on the axis it went in least (an elastic contact, as with a bouncy physic material).</summary>
        static void Bounce(Collider mover, Collider other)
        {
            Rigidbody r = mover.AttachedRigidbody;
            if (r is null || !(other.AttachedRigidbody is null)) return;
            mover.Box(out Vector3 ca, out Vector3 ea);
            other.Box(out Vector3 cb, out Vector3 eb);
            Vector3 v = r.velocity;
            bool alongX = ea.x + eb.x - Math.Abs(ca.x - cb.x) < ea.y + eb.y - Math.Abs(ca.y - cb.y);
            if (alongX && v.x * (cb.x - ca.x) > 0) v.x = -v.x;
            else if (!alongX && v.y * (cb.y - ca.y) > 0) v.y = -v.y;
            r.velocity = v;
        }

        /// <summary>One physics step: move rigidbodies, then raise Enter / Stay / Exit for box overlaps.</summary>
        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Component c in Engine.components.ToArray())
                if (c is Rigidbody r && !r.m_IsKinematic && !r.m_destroyed && r.m_gameObject.Live && r.velocity != Vector3.zero)
                    r.transform.position += r.velocity * dt;

            List<Collider> cols = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    var k = Key(cols[i], cols[j]);
                    // Here a pair makes contact with no rigidbody on either collider. Unity raises
                    // collision and trigger messages only when at least one of the pair has a
                    // rigidbody.
                    if (!Overlap(k.Item1, k.Item2) || ignored.Contains(k) || Related(k.Item1, k.Item2)) continue;
                    now.Add(k);
                }

            foreach (var kv in new List<KeyValuePair<(Collider, Collider), bool>>(contacts))
            {
                var k = kv.Key;
                if (now.Contains(k)) continue;
                contacts.Remove(k);
                // a contact ended by a disabled, deactivated or destroyed collider ends silently
                if (k.Item1.Eligible && k.Item2.Eligible) Notify(k.Item1, k.Item2, kv.Value, "Exit");
            }
            foreach (var k in now)
            {
                if (!k.Item1.Eligible || !k.Item2.Eligible || ignored.Contains(k)) continue;
                if (contacts.TryGetValue(k, out bool trigger))
                {
                    // Trigger pairs get no Stay message here, while Unity sends OnTriggerStay on
                    // each physics step for as long as the overlap lasts.
                    if (!trigger) Notify(k.Item1, k.Item2, false, "Stay");
                }
                else
                {
                    trigger = k.Item1.m_IsTrigger || k.Item2.m_IsTrigger;
                    contacts[k] = trigger;
                    if (!trigger) { Bounce(k.Item1, k.Item2); Bounce(k.Item2, k.Item1); }
                    Notify(k.Item1, k.Item2, trigger, "Enter");
                }
            }
        }
    }

    public class Camera : Behaviour
    {
        [SerializeField] internal float m_Far = 1000f;
        public float far { get => m_Far; set => m_Far = value; }

        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.components.ToArray())
                    if (c is Camera cam && !cam.m_destroyed && cam.m_Enabled && cam.m_gameObject.Live && cam.m_gameObject.m_tag == "MainCamera")
                        return cam;
                return null;
            }
        }

        /// <summary>Screen pixel (x, y) and depth z from the camera to the world point.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Ray(new Vector3(p.x + position.x, p.y + position.y, p.z), Vector3.forward);
        }
    }
}
