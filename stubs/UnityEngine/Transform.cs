// Stand-in for the Unity engine: a Transform hierarchy with world pose taken through the parent chain.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform m_Parent;
        readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Reparenting keeps the world position and rotation, as SetParent does.</summary>
        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value); }
        }

        /// <summary>
        /// Keeps world position and rotation but not scale: localScale is left as it is, while
        /// Unity adjusts it to keep the world scale.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            m_Parent = newParent;
            if (m_Parent != null) m_Parent.m_Children.Add(this);
            position = pos;
            rotation = rot;
        }

        public int childCount { get { return m_Children.Count; } }

        /// <summary>
        /// A root always gives 0 here, while Unity gives its place among the scene's root objects.
        /// </summary>
        public int GetSiblingIndex() { return m_Parent == null ? 0 : m_Parent.m_Children.IndexOf(this); }

        public IEnumerator GetEnumerator() { return m_Children.GetEnumerator(); }

        /// <summary>Follows the names of a "a/b" path child by child; null when a step is missing.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var step in path.Split('/'))
            {
                t = t.m_Children.Find(c => c.name == step);
                if (t == null) return null;
            }
            return t;
        }

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.LocalToWorld(localPosition); }
            set { localPosition = m_Parent == null ? value : m_Parent.WorldToLocal(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
            set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 up { get { return rotation * Vector3.up; } }

        Vector3 LocalToWorld(Vector3 p)
        {
            return position + rotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
        }

        Vector3 WorldToLocal(Vector3 p)
        {
            Vector3 q = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
        }
    }
}
