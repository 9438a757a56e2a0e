// Stand-in for Unity's Transform and RectTransform: a parent chain whose world position, rotation and
// scale are composed through the parents. A UI object's world x, y are its place on the screen
// measured from the screen's centre (see RectTransformUtility).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a parent chain in which world position, rotation and scale are composed from each
    /// local value through every parent, and re-parenting moves the object between its parent's
    /// child list and the root list.
    /// </summary>
    public class Transform : Component
    {
        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal List<Transform> m_lstChildren = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        public Transform parent
        {
            get { return m_parent; }
        }

        public int childCount
        {
            get { return m_lstChildren.Count; }
        }

        public Transform GetChild(int _index)
        {
            return m_lstChildren[_index];
        }

        /// <summary>The child at a path "A/B", active or not.</summary>
        public Transform Find(string _path)
        {
            Transform current = this;
            foreach (string part in _path.Split('/'))
            {
                current = current.m_lstChildren.Find(child => child.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        public void SetParent(Transform _parent)
        {
            SetParent(_parent, true);
        }

        public void SetParent(Transform _parent, bool _worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            if (m_parent != null)
            {
                m_parent.m_lstChildren.Remove(this);
            }
            else
            {
                EngineLoop.RemoveRoot(gameObject);
            }
            m_parent = _parent;
            if (_parent != null)
            {
                _parent.m_lstChildren.Add(this);
            }
            else
            {
                EngineLoop.AddRoot(gameObject);
            }
            if (_worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = _parent == null ? Vector3.one : _parent.lossyScale;
                m_localScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
            }
            EngineLoop.Sync(gameObject, true);
        }

        /// <summary>Draws this object over its siblings.</summary>
        public void SetAsLastSibling()
        {
            m_parent.m_lstChildren.Remove(this);
            m_parent.m_lstChildren.Add(this);
        }

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.position + m_parent.rotation * Vector3.Scale(m_parent.lossyScale, m_localPosition); }
            set
            {
                if (m_parent == null)
                {
                    m_localPosition = value;
                    return;
                }
                Vector3 local = Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position);
                Vector3 scale = m_parent.lossyScale;
                m_localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
            }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return m_localRotation.eulerAngles; }
            set { m_localRotation = Quaternion.Euler(value); }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        /// <summary>
        /// Internal in this stub, whereas Unity's lossyScale is a public read-only property.
        /// </summary>
        internal Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// A plain field in this stub, while Unity's sizeDelta is a property tied to the anchors.
        /// </summary>
        public Vector2 sizeDelta;

        /// <summary>
        /// Reads and writes localPosition directly, with no anchors or pivot, unlike Unity, where
        /// it is measured from the anchor reference point.
        /// </summary>
        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }
    }
}
