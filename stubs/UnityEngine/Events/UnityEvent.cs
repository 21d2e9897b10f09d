// Stand-in for UnityEngine.Events (UnityAction, UnityEvent, UnityEvent<T0>): runtime listeners plus
// editor-wired ("persistent") calls kept as serialized target/method pairs, so Instantiate remaps them.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// One editor-wired call: the method named `method` on `target`, public or private, called with
    /// no arguments or with the event's arguments.
    /// </summary>
    [Serializable]
    public class PersistentCall
    {
        public UnityEngine.Object target;
        public string method;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] protected List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        // Runtime delegates: not serialized, so Instantiate does not copy them (as in Unity).
        [NonSerialized] private List<Delegate> m_Listeners;

        /// <summary>
        /// Wires a call as the editor's inspector would (kept through Instantiate).
        /// </summary>
        public void AddPersistentListener(UnityEngine.Object target, string method)
        {
            if (m_PersistentCalls == null)
            {
                m_PersistentCalls = new List<PersistentCall>();
            }
            m_PersistentCalls.Add(new PersistentCall { target = target, method = method });
        }

        public void RemoveAllListeners()
        {
            m_Listeners?.Clear();
        }

        protected void AddDelegate(Delegate d)
        {
            if (d == null)
            {
                return;
            }
            if (m_Listeners == null)
            {
                m_Listeners = new List<Delegate>();
            }
            m_Listeners.Add(d);
        }

        protected void RemoveDelegate(Delegate d)
        {
            m_Listeners?.Remove(d);
        }

        /// <summary>
        /// Persistent calls first, then runtime listeners, as Unity does. Works on copies so a
        /// listener may add or remove listeners while running.
        /// </summary>
        protected void InvokeAll(object[] args, Action<Delegate> runtimeCall)
        {
            if (m_PersistentCalls != null)
            {
                foreach (PersistentCall call in m_PersistentCalls.ToArray())
                {
                    if (call == null || call.target == null || string.IsNullOrEmpty(call.method))
                    {
                        continue;
                    }
                    MethodInfo m = FindMethod(call.target.GetType(), call.method, args);
                    if (m == null)
                    {
                        Debug.LogError("UnityEvent: no method " + call.method + " on " + call.target.GetType().Name);
                        continue;
                    }
                    try
                    {
                        m.Invoke(call.target, m.GetParameters().Length == 0 ? null : args);
                    }
                    catch (TargetInvocationException e) when (e.InnerException != null)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
            }
            if (m_Listeners != null)
            {
                foreach (Delegate d in m_Listeners.ToArray())
                {
                    runtimeCall(d);
                }
            }
        }

        // Public or private instance method by name, searching base classes too; one taking the
        // event's arguments is preferred over one taking none.
        private static MethodInfo FindMethod(Type type, string name, object[] args)
        {
            MethodInfo noArgs = null;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                       BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0)
                    {
                        noArgs ??= m;
                    }
                    else if (ps.Length == args.Length && Matches(ps, args))
                    {
                        return m;
                    }
                }
            }
            return noArgs;
        }

        private static bool Matches(ParameterInfo[] ps, object[] args)
        {
            for (int i = 0; i < ps.Length; i++)
            {
                if (args[i] != null && !ps[i].ParameterType.IsInstanceOfType(args[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddDelegate(call);
        }

        public void RemoveListener(UnityAction call)
        {
            RemoveDelegate(call);
        }

        public void Invoke()
        {
            InvokeAll(Array.Empty<object>(), d => ((UnityAction)d)());
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddDelegate(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            RemoveDelegate(call);
        }

        public void Invoke(T0 arg0)
        {
            InvokeAll(new object[] { arg0 }, d => ((UnityAction<T0>)d)(arg0));
        }
    }
}
