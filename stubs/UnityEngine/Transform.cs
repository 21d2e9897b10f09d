// Stand-in for UnityEngine's Transform and RectTransform (headless, translation only): world position =
// parent's world position + localPosition; Euler angles add up the same way and are kept in 0..360;
// scale is stored but not composed. Children keep their sibling order.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Vector3 m_LocalEuler;
        internal Vector3 m_LocalScale = Vector3.one;

        public Transform parent
        {
            get { return m_Parent; }
            // Unity logs a warning when parent is set this way on a RectTransform; this stub does
            // not, and just keeps the world position as SetParent(value, true) does.
            set { SetParent(value, true); }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws the list's ArgumentOutOfRangeException here, where
            // Unity throws a UnityException ("Transform child out of bounds").
            return m_Children[index];
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
            set { m_LocalPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public Vector3 eulerAngles
        {
            get { return Normalize(m_Parent == null ? m_LocalEuler : m_Parent.eulerAngles + m_LocalEuler); }
            set { m_LocalEuler = Normalize(m_Parent == null ? value : value - m_Parent.eulerAngles); }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(eulerAngles); }
            set { eulerAngles = value.eulerAngles; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        /// <summary>
        /// Moves by `translation` (rotation is not applied: translation-only maths).
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position += translation;
        }

        public void Rotate(Vector3 eulers)
        {
            m_LocalEuler = Normalize(m_LocalEuler + eulers);
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        /// <summary>
        /// worldPositionStays keeps the world position and angles; otherwise the local values are kept.
        /// Activity changes that follow run Awake / OnEnable / OnDisable.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, m_Parent))
            {
                return;
            }
            for (Transform t = parent; t != null; t = t.m_Parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("SetParent: " + name + " cannot become a child of itself or of its descendant");
                    return;
                }
            }
            GameObject go = m_GameObject;
            bool wasActive = go.activeInHierarchy;
            Vector3 worldPosition = position;
            Vector3 worldEuler = eulerAngles;
            Detach();
            m_Parent = parent;
            if (parent != null)
            {
                parent.m_Children.Add(this);
            }
            else
            {
                Host.s_Roots.Add(go);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                eulerAngles = worldEuler;
            }
            Host.ActivityChanged(go, wasActive);
        }

        public void SetAsFirstSibling()
        {
            MoveSibling(true);
        }

        public void SetAsLastSibling()
        {
            MoveSibling(false);
        }

        /// <summary>
        /// The descendant at this path of child names ("a/b"), inactive ones included; null if none.
        /// </summary>
        public Transform Find(string n)
        {
            // A null name gives null in this stub, unlike Unity, which throws
            // ArgumentNullException.
            return n == null ? null : FindPath(this, n.Split('/'), 0, false);
        }

        internal static Transform FindPath(Transform from, string[] parts, int index, bool activeOnly)
        {
            if (index == parts.Length)
            {
                return from;
            }
            foreach (Transform child in from.m_Children)
            {
                if (child.name == parts[index] && (!activeOnly || child.m_GameObject.activeInHierarchy))
                {
                    Transform found = FindPath(child, parts, index + 1, activeOnly);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Unlinks from the parent (or from the scene roots).
        /// </summary>
        internal void Detach()
        {
            if (m_Parent != null)
            {
                Host.RemoveRef(m_Parent.m_Children, this);
            }
            else
            {
                Host.RemoveRef(Host.s_Roots, m_GameObject);
            }
            m_Parent = null;
        }

        private void MoveSibling(bool first)
        {
            if (m_Parent != null)
            {
                Host.RemoveRef(m_Parent.m_Children, this);
                m_Parent.m_Children.Insert(first ? 0 : m_Parent.m_Children.Count, this);
            }
            else if (Host.RemoveRef(Host.s_Roots, m_GameObject))
            {
                Host.s_Roots.Insert(first ? 0 : Host.s_Roots.Count, m_GameObject);
            }
        }

        /// <summary>
        /// AddComponent&lt;RectTransform&gt;: a RectTransform takes this transform's place, values and links.
        /// </summary>
        internal RectTransform ReplaceWithRect()
        {
            var rect = (RectTransform)Host.NewComponent(m_GameObject, typeof(RectTransform));
            List<Component> components = m_GameObject.m_Components;
            Host.RemoveRef(components, rect);
            components[components.IndexOf(this)] = rect;
            Host.RemoveRef(Host.s_Components, this);
            rect.m_LocalPosition = m_LocalPosition;
            rect.m_LocalEuler = m_LocalEuler;
            rect.m_LocalScale = m_LocalScale;
            rect.m_Parent = m_Parent;
            if (m_Parent != null)
            {
                m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = rect;
            }
            foreach (Transform child in m_Children)
            {
                child.m_Parent = rect;
                rect.m_Children.Add(child);
            }
            m_Children.Clear();
            m_Destroyed = true;
            return rect;
        }

        private static Vector3 Normalize(Vector3 euler)
        {
            return new Vector3(Normalize(euler.x), Normalize(euler.y), Normalize(euler.z));
        }

        private static float Normalize(float angle)
        {
            angle %= 360f;
            if (angle < 0f)
            {
                angle += 360f;
            }
            return angle >= 360f ? 0f : angle;
        }
    }

    /// <summary>
    /// A UI object's transform; the scripts use only what Transform offers.
    /// </summary>
    public class RectTransform : Transform
    {
    }
}
