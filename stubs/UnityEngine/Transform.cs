// Stand-in for the Unity engine (UnityEngine.Transform): the hierarchy, local and world position,
// rotation and scale; setting the parent keeps the world values, as the engine does.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Transform, this one does not implement IEnumerable, so a foreach over a
    /// transform's children does not compile; they are reached through childCount and GetChild
    /// instead.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> m_children = new List<Transform>();
        private Transform m_parent;

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                if (value == m_parent)
                {
                    return;
                }
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Vector3 worldScale = lossyScale;
                bool wasActive = gameObject.activeInHierarchy;
                if (m_parent != null)
                {
                    m_parent.m_children.Remove(this);
                }
                else
                {
                    EngineHost.s_roots.Remove(gameObject);
                }
                m_parent = value;
                if (m_parent != null)
                {
                    m_parent.m_children.Add(this);
                }
                else
                {
                    EngineHost.s_roots.Add(gameObject);
                }
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = m_parent == null ? Vector3.one : m_parent.lossyScale;
                localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
                if (wasActive != gameObject.activeInHierarchy)
                {
                    gameObject.SendActivation(!wasActive);
                }
            }
        }

        internal void SetParentRaw(Transform parent)
        {
            m_parent = parent;
            parent.m_children.Add(this);
        }

        public Transform root
        {
            get { return m_parent == null ? this : m_parent.root; }
        }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 scale = lossyScale;
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            return new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
        }

        private static float Divide(float value, float by)
        {
            return by == 0f ? 0f : value / by;
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        /// <summary>
        /// An index outside the range throws the List's ArgumentOutOfRangeException here, while
        /// Unity throws a UnityException reporting that the transform child is out of bounds.
        /// </summary>
        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.m_children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        internal List<Transform> Children()
        {
            return new List<Transform>(m_children);
        }

        internal List<Transform> AllInHierarchy()
        {
            List<Transform> all = new List<Transform>();
            all.Add(this);
            foreach (Transform child in m_children)
            {
                all.AddRange(child.AllInHierarchy());
            }
            return all;
        }
    }
}
