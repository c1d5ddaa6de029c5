// Stand-in for the Unity 4 engine (not Unity's code): Transform — the hierarchy with local and world
// position, rotation and scale composed through the parent chain (world = parent TRS * local TRS).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Vector3 ls = Vector3.one;
        internal Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => m_parent is null ? lp : m_parent.TransformPoint(lp);
            set => lp = m_parent is null ? value : m_parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => m_parent is null ? lr : m_parent.rotation * lr;
            set => lr = m_parent is null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// This is internal here. Unity exposes lossyScale as a public read-only property.
        /// </summary>
        internal Vector3 lossyScale => m_parent is null ? ls : Vector3.Scale(m_parent.lossyScale, ls);

        /// <summary>
        /// TransformPoint, InverseTransformPoint, root, Find and Rotate(Vector3) are internal here,
        /// though they are public in Unity, so game code can't call them.
        /// </summary>
        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = lp + lr * Vector3.Scale(ls, p);
            return m_parent is null ? v : m_parent.TransformPoint(v);
        }
        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            if (!(m_parent is null)) p = m_parent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(lr) * (p - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }
        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        public Transform parent { get => m_parent; set => SetParent(value, true); }

        internal void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (p is null || p.m_destroyed) p = null;
            if (ReferenceEquals(p, m_parent)) return;
            for (Transform t = p; !(t is null); t = t.m_parent)
                if (ReferenceEquals(t, this)) { Debug.LogError("Can't make a transform its own descendant: " + name); return; }
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            m_parent?.children.Remove(this);
            m_parent = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                if (p is null) ls = ws;
                else { Vector3 ps = p.lossyScale; ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z)); }
            }
            Engine.Refresh(m_gameObject);
        }

        internal Transform root { get { Transform t = this; while (!(t.m_parent is null)) t = t.m_parent; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Direct child by name ("a/b" walks down); inactive children included.</summary>
        internal Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.children)
                    if (c.m_gameObject.m_name == part) { found = c; break; }
                if (found is null) return null;
                t = found;
            }
            return t;
        }
        public Transform FindChild(string name) => Find(name);

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        internal void Rotate(Vector3 eulerAngles) => lr = lr * Quaternion.Euler(eulerAngles);
        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }
}
