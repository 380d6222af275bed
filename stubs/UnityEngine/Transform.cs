// Stand-in for the Unity engine: Transform (parenting, local and world placement) and a plain
// RectTransform (anchoredPosition is the local x / y, rect is sizeDelta around the pivot).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        private Vector3 m_localPosition = Vector3.zero;
        private Quaternion m_localRotation = Quaternion.identity;
        private Vector3 m_localScale = Vector3.one;

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(m_localPosition, m_localRotation, m_localScale);
                return m_parent == null ? local : m_parent.localToWorldMatrix * local;
            }
        }
        public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        /// <summary>
        /// The parent's scale is multiplied per axis and rotation is ignored here, while Unity's
        /// lossyScale comes from the full matrix, so the two differ under a rotated, unevenly
        /// scaled parent.
        /// </summary>
        public Vector3 lossyScale { get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 p) { return localToWorldMatrix.MultiplyPoint(p); }
        public Vector3 InverseTransformPoint(Vector3 p) { return worldToLocalMatrix.MultiplyPoint(p); }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int index) { return m_children[index]; }
        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_parent) return;
            List<KeyValuePair<GameObject, bool>> before = Engine.liveStates(m_gameObject);
            setParentRaw(p, worldPositionStays);
            Engine.applyLiveChanges(before);
        }

        internal void setParentRaw(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            if (m_parent == null) Engine.removeRoot(m_gameObject);
            else m_parent.m_children.Remove(this);
            m_parent = p;
            if (p == null) Engine.addRoot(m_gameObject);
            else p.m_children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                m_localScale = new Vector3(div(scale.x, ps.x), div(scale.y, ps.y), div(scale.z, ps.z));
            }
        }

        private static float div(float a, float b) { return b == 0 ? a : a / b; }

        internal void detach()
        {
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = null;
        }

        internal virtual void copyFrom(Transform t)
        {
            m_localPosition = t.m_localPosition;
            m_localRotation = t.m_localRotation;
            m_localScale = t.m_localScale;
        }

        internal void takePlaceOf(Transform old)
        {
            copyFrom(old);
            m_parent = old.m_parent;
            if (m_parent != null) m_parent.m_children[m_parent.m_children.IndexOf(old)] = this;
            m_children.AddRange(old.m_children);
            foreach (Transform c in m_children) c.m_parent = this;
        }

        /// <summary>path from the root, names joined by '/'</summary>
        public string path()
        {
            return m_parent == null ? name : m_parent.path() + "/" + name;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// The anchors play no part here; Unity measures anchoredPosition from the anchors'
        /// reference point, so it equals the local x and y only when that point lies on the
        /// parent's pivot.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = sizeDelta;
                if (m_parent is RectTransform pr)
                {
                    Rect prr = pr.rect;
                    size += new Vector2(prr.width * (anchorMax.x - anchorMin.x), prr.height * (anchorMax.y - anchorMin.y));
                }
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        internal override void copyFrom(Transform t)
        {
            base.copyFrom(t);
            if (t is RectTransform r)
            {
                sizeDelta = r.sizeDelta;
                anchorMin = r.anchorMin;
                anchorMax = r.anchorMax;
                pivot = r.pivot;
            }
        }
    }
}
