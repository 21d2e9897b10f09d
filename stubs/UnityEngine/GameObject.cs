// Stand-in for UnityEngine's GameObject (headless, no rendering): name, tag, activity, components and
// GameObject.Find over the live scene (objects parked by Host.Prefab are not in the scene).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        private string m_Tag = "Untagged";

        public GameObject(string name) : this(name, true, false, null, false)
        {
        }

        /// <summary>
        /// Engine-side creation: the cloner builds inactive copies under a parent; the prefab container is
        /// never a scene root.
        /// </summary>
        internal GameObject(string name, bool activeSelf, bool rect, Transform parent, bool container)
        {
            m_Name = name ?? "";
            m_ActiveSelf = activeSelf;
            Host.RegisterGameObject(this);
            m_Transform = (Transform)Host.NewComponent(this, rect ? typeof(RectTransform) : typeof(Transform));
            if (parent != null)
            {
                m_Transform.m_Parent = parent;
                parent.m_Children.Add(m_Transform);
            }
            else if (!container)
            {
                Host.s_Roots.Add(this);
            }
        }

        /// <summary>
        /// The object itself, as Unity offers it.
        /// </summary>
        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public string tag
        {
            get { return m_Tag; }
            set { m_Tag = value ?? "Untagged"; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || !m_ActiveSelf)
                {
                    return false;
                }
                Transform parent = m_Transform.m_Parent;
                return parent == null || parent.m_GameObject.activeInHierarchy;
            }
        }

        /// <summary>
        /// Runs Awake / OnEnable (activation) or OnDisable (deactivation, which also stops coroutines) on
        /// the components of every object whose activeInHierarchy changes.
        /// </summary>
        public void SetActive(bool value)
        {
            if (m_Destroyed || m_ActiveSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = value;
            Host.ActivityChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds the RequireComponent types first; Awake and OnEnable run at once when the object is active.
        /// A RectTransform replaces the plain Transform.
        /// </summary>
        public Component AddComponent(Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent: " + type + " is not a component type");
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(m_Transform is RectTransform))
                {
                    m_Transform = m_Transform.ReplaceWithRect();
                }
                return type.IsInstanceOfType(m_Transform) ? m_Transform : null;
            }
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.m_Type0) == null)
                {
                    AddComponent(require.m_Type0);
                }
            }
            Component component = Host.NewComponent(this, type);
            if (activeInHierarchy)
            {
                Host.Activate(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>
        /// This object first, then its children depth first; active objects only.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            foreach (GameObject go in Host.Subtree(this))
            {
                if (go.activeInHierarchy && go.GetComponent(typeof(T)) is Component c)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            foreach (GameObject go in Host.Subtree(this))
            {
                if (!includeInactive && !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.m_Components)
                {
                    if (!c.m_Destroyed && c is T t)
                    {
                        found.Add(t);
                    }
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// An active scene object by name, or by path "A/B" (A anywhere in the scene, or a root with a
        /// leading "/"; B and below are its active descendants).
        /// </summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            IEnumerable<GameObject> candidates = rooted ? (IEnumerable<GameObject>)Host.s_Roots.ToArray() : Host.SceneObjects();
            foreach (GameObject go in candidates)
            {
                if (go.name != parts[0] || !go.activeInHierarchy)
                {
                    continue;
                }
                Transform found = Transform.FindPath(go.m_Transform, parts, 1, true);
                if (found != null)
                {
                    return found.m_GameObject;
                }
            }
            return null;
        }
    }
}
