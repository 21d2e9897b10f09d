// Stand-in for the Unity player loop (headless): the one static world of live objects, the frame that the
// start drives (Step / Run), the life-cycle messages found by name, Invoke and timed Destroy, coroutines,
// end-of-frame Destroy, hidden prefabs for Instantiate and Resources.Load, typed key presses and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Every line logged since Reset (Debug.* and the SDK stand-ins); each is also written to the console.
        /// </summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>
        /// Raised once a frame after LateUpdate with (deltaTime, unscaledDeltaTime).
        /// </summary>
        public static event Action<float, float> Frame;

        public static bool QuitRequested { get; internal set; }

        // The world: scene roots in sibling order; every GameObject and Component alive, in creation order.
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        internal static readonly List<Component> s_Components = new List<Component>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();

        private static readonly List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
        private static readonly List<Object> s_Destroys = new List<Object>();
        private static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Messages = new Dictionary<(Type, string, int), MethodInfo>();
        private static GameObject s_PrefabContainer;

        private sealed class PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public Object destroy;
        }

        /// <summary>
        /// The live scene root objects (active or not), in sibling order.
        /// </summary>
        public static IEnumerable<GameObject> Roots
        {
            get { return s_Roots.ToArray(); }
        }

        /// <summary>
        /// One frame: time, input, Start (once, before the first Update), FixedUpdate, Update, coroutines,
        /// Invoke and timed Destroy, animation events, trigger overlaps, LateUpdate, Frame, then
        /// end-of-frame Destroy.
        /// </summary>
        public static void Step(float deltaTime = 1f / 30f)
        {
            Time.BeginFrame(deltaTime);
            Input.BeginFrame();
            List<Behaviour> behaviours = s_Components.OfType<Behaviour>().Where(b => b.m_Live).ToList();
            foreach (Behaviour b in behaviours)
            {
                if (b.m_Live && !b.m_Started)
                {
                    b.m_Started = true;
                    Call(b, "Start");
                }
            }
            if (Time.deltaTime > 0f)
            {
                CallStarted(behaviours, "FixedUpdate");
            }
            CallStarted(behaviours, "Update");
            RunCoroutines();
            RunInvokes();
            Animator.StepAll();
            Collider2D.StepAll();
            CallStarted(behaviours, "LateUpdate");
            Frame?.Invoke(Time.deltaTime, Time.unscaledDeltaTime);
            RunDestroys();
        }

        /// <summary>
        /// Steps until `seconds` of unscaled time have passed (or Application.Quit was called).
        /// </summary>
        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            double end = Time.s_UnscaledTime + seconds - 1e-6;
            while (Time.s_UnscaledTime < end && !QuitRequested)
            {
                Step(deltaTime);
            }
        }

        /// <summary>
        /// Destroys every object at once (no messages), forgets prefabs, input, log and pending work, resets
        /// Time and Random, clears QuitRequested and reloads PlayerPrefs from disk.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in s_GameObjects)
            {
                go.m_Destroyed = true;
            }
            foreach (Component c in s_Components)
            {
                c.m_Destroyed = true;
            }
            s_Roots.Clear();
            s_GameObjects.Clear();
            s_Components.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            s_Prefabs.Clear();
            s_PrefabContainer = null;
            Collider2D.s_Touching.Clear();
            Log.Clear();
            QuitRequested = false;
            Input.Reset();
            Time.Reset();
            Random.InitState(0);
            Resources.ClearCache();
            PlayerPrefs.Reload();
            DG.Tweening.DOTween.Clear();
        }

        /// <summary>
        /// Parks go (and its children) under a hidden inactive container: it never runs and is never found;
        /// Instantiate(go) gives a live copy. Build a prefab top-down: park the root first, then parent
        /// children and add components, so that no Awake runs on the prefab itself.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            if (s_PrefabContainer == null)
            {
                s_PrefabContainer = new GameObject("[Prefabs]", false, false, null, true);
            }
            go.transform.SetParent(s_PrefabContainer.transform, false);
            return go;
        }

        /// <summary>
        /// Makes Resources.Load&lt;GameObject&gt;(resourcesPath) return this prefab (parked if it was not).
        /// </summary>
        public static void RegisterPrefab(string resourcesPath, GameObject prefab)
        {
            if (!IsPrefab(prefab))
            {
                Prefab(prefab);
            }
            s_Prefabs[resourcesPath] = prefab;
        }

        /// <summary>
        /// Holds the key down during the next frame only: GetKeyDown and GetKey that frame, GetKeyUp the next.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        internal static GameObject LoadPrefab(string path)
        {
            return s_Prefabs.TryGetValue(path, out GameObject prefab) && prefab != null ? prefab : null;
        }

        internal static bool IsPrefab(GameObject go)
        {
            Transform t = go.m_Transform;
            while (t.m_Parent != null)
            {
                t = t.m_Parent;
            }
            return s_PrefabContainer != null && ReferenceEquals(t.m_GameObject, s_PrefabContainer);
        }

        internal static void Write(string line)
        {
            Log.Add(line);
            Console.Out.WriteLine(line);
        }

        // ---- world bookkeeping ----

        internal static void RegisterGameObject(GameObject go)
        {
            s_GameObjects.Add(go);
        }

        internal static Component NewComponent(GameObject go, Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.m_GameObject = go;
            go.m_Components.Add(component);
            s_Components.Add(component);
            return component;
        }

        /// <summary>
        /// Removes this very item (not one that merely compares equal, as destroyed Objects do).
        /// </summary>
        internal static bool RemoveRef<T>(List<T> list, T item) where T : class
        {
            int index = list.FindIndex(x => ReferenceEquals(x, item));
            if (index >= 0)
            {
                list.RemoveAt(index);
            }
            return index >= 0;
        }

        /// <summary>
        /// go and its descendants, parents before children, in sibling order.
        /// </summary>
        internal static List<GameObject> Subtree(GameObject go)
        {
            var list = new List<GameObject>();
            AddSubtree(go.m_Transform, list);
            return list;
        }

        private static void AddSubtree(Transform t, List<GameObject> list)
        {
            list.Add(t.m_GameObject);
            foreach (Transform child in t.m_Children)
            {
                AddSubtree(child, list);
            }
        }

        /// <summary>
        /// Every scene object (not the parked prefabs), roots first, depth first.
        /// </summary>
        internal static List<GameObject> SceneObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject root in s_Roots.ToArray())
            {
                AddSubtree(root.m_Transform, list);
            }
            return list;
        }

        // ---- life cycle ----

        /// <summary>
        /// Calls the message by name (private or public, declared on the type or a base type) with `args`;
        /// false when the type has none. An exception is logged, as Unity does, and the frame goes on.
        /// </summary>
        internal static bool Call(Component target, string method, params object[] args)
        {
            MethodInfo m = FindMessage(target.GetType(), method, args.Length);
            if (m == null)
            {
                return false;
            }
            try
            {
                m.Invoke(target, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return true;
        }

        internal static MethodInfo FindMessage(Type type, string method, int argCount)
        {
            var key = (type, method, argCount);
            if (!s_Messages.TryGetValue(key, out MethodInfo found))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(flags).FirstOrDefault(m => m.Name == method && m.GetParameters().Length == argCount);
                }
                s_Messages[key] = found;
            }
            return found;
        }

        private static void CallStarted(List<Behaviour> behaviours, string method)
        {
            foreach (Behaviour b in behaviours)
            {
                if (b.m_Live && b.m_Started)
                {
                    Call(b, method);
                }
            }
        }

        /// <summary>
        /// The component's object is active in the hierarchy (it just became so, or the component was just
        /// added): Awake once, then OnEnable when enabled.
        /// </summary>
        internal static void Activate(Component c)
        {
            if (!(c is Behaviour b) || b.m_Destroyed)
            {
                return;
            }
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.m_Live && !b.m_Destroyed && b.gameObject.activeInHierarchy)
            {
                b.m_Live = true;
                Call(b, "OnEnable");
            }
        }

        private static void Deactivate(Component c)
        {
            if (!(c is Behaviour b))
            {
                return;
            }
            if (b is MonoBehaviour mb)
            {
                StopCoroutines(mb);
            }
            if (b.m_Live)
            {
                b.m_Live = false;
                Call(b, "OnDisable");
            }
        }

        /// <summary>
        /// After SetActive or SetParent: runs activation or deactivation over go's subtree when its
        /// activeInHierarchy changed.
        /// </summary>
        internal static void ActivityChanged(GameObject go, bool wasActive)
        {
            bool active = go.activeInHierarchy;
            if (active == wasActive)
            {
                return;
            }
            foreach (GameObject g in Subtree(go))
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (active && !g.activeInHierarchy)
                    {
                        break;
                    }
                    if (active)
                    {
                        Activate(c);
                    }
                    else
                    {
                        Deactivate(c);
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.m_Destroyed || !b.m_Awoken || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            if (b.enabled && !b.m_Live)
            {
                b.m_Live = true;
                Call(b, "OnEnable");
            }
            else if (!b.enabled && b.m_Live)
            {
                b.m_Live = false;
                Call(b, "OnDisable");
            }
        }

        // ---- Destroy ----

        /// <summary>
        /// Without a delay, at the end of the frame; with one, in the pass that runs Invoke, in the
        /// order asked.
        /// </summary>
        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (delay > 0f)
            {
                s_Invokes.Add(new PendingInvoke { destroy = obj, due = Time.s_Time + delay });
                return;
            }
            s_Destroys.Add(obj);
        }

        private static void RunDestroys()
        {
            List<Object> due = s_Destroys.ToList();
            s_Destroys.Clear();
            foreach (Object obj in due)
            {
                DestroyNow(obj);
            }
        }

        /// <summary>
        /// OnDisable then OnDestroy on the object and all its children, then they all equal null.
        /// </summary>
        private static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                List<GameObject> tree = Subtree(go);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        Deactivate(c);
                    }
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        if (c is Behaviour b && b.m_Awoken && !b.m_Destroyed)
                        {
                            Call(b, "OnDestroy");
                        }
                    }
                }
                if (go.m_Destroyed)
                {
                    return;
                }
                go.m_Transform.Detach();
                foreach (GameObject g in Subtree(go))
                {
                    foreach (Component c in g.m_Components)
                    {
                        Forget(c);
                    }
                    RemoveRef(s_GameObjects, g);
                    g.m_Destroyed = true;
                }
            }
            else if (obj is Component component)
            {
                if (component is Transform)
                {
                    Debug.LogError("Destroying the Transform of " + component.name + " is not allowed");
                    return;
                }
                Deactivate(component);
                if (component is Behaviour b && b.m_Awoken)
                {
                    Call(b, "OnDestroy");
                }
                RemoveRef(component.m_GameObject.m_Components, component);
                Forget(component);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        private static void Forget(Component c)
        {
            RemoveRef(s_Components, c);
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb);
                s_Invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
            }
            c.m_Destroyed = true;
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            s_Invokes.Add(new PendingInvoke { owner = owner, method = method, due = Time.s_Time + delay });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
        }

        private static void RunInvokes()
        {
            List<PendingInvoke> due = s_Invokes.Where(i => i.due <= Time.s_Time).OrderBy(i => i.due).ToList();
            foreach (PendingInvoke invoke in due)
            {
                if (!RemoveRef(s_Invokes, invoke))
                {
                    continue;
                }
                if ((object)invoke.destroy != null)
                {
                    DestroyNow(invoke.destroy);
                    continue;
                }
                if (invoke.owner.m_Destroyed)
                {
                    continue;
                }
                if (!Call(invoke.owner, invoke.method))
                {
                    Debug.LogError("Trying to Invoke method: " + invoke.owner.GetType().Name + "." + invoke.method + " couldn't be called.");
                }
            }
        }

        // ---- coroutines ----

        /// <summary>
        /// Runs the coroutine to its next yield and notes when it may resume.
        /// </summary>
        internal static void Resume(Coroutine co)
        {
            bool more;
            try
            {
                more = co.m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (co.m_Done)
            {
                return;
            }
            if (!more)
            {
                StopCoroutine(co);
                return;
            }
            co.m_ResumeFrame = Time.frameCount + 1;
            co.m_ResumeTime = co.m_Routine.Current is WaitForSeconds wait ? Time.s_Time + wait.m_Seconds : 0;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            co.m_Done = true;
            RemoveRef(s_Coroutines, co);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Coroutines.Where(c => ReferenceEquals(c.m_Owner, owner)).ToList())
            {
                StopCoroutine(co);
            }
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (!co.m_Done && Time.frameCount >= co.m_ResumeFrame && Time.s_Time >= co.m_ResumeTime)
                {
                    Resume(co);
                }
            }
        }
    }
}
