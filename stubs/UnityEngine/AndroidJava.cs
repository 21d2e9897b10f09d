// Stand-in for UnityEngine's AndroidJavaObject and AndroidJavaClass (headless, no Java): each call is
// printed through Debug.Log; a call asking for an AndroidJavaObject gets one standing for the result.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string m_ClassName;

        internal AndroidJavaObject(string className)
        {
            m_ClassName = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Print("Call", methodName, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Print("CallStatic", methodName, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Print("CallStatic", methodName, args);
            // Unity returns the Java result; here AndroidJavaObject gets a new named object, other
            // types default.
            if (typeof(ReturnType) == typeof(AndroidJavaObject))
            {
                return (ReturnType)(object)new AndroidJavaObject(m_ClassName + "." + methodName + "()");
            }
            return default(ReturnType);
        }

        /// <summary>
        /// Empty here; in Unity, Dispose frees the Java object reference.
        /// </summary>
        public void Dispose()
        {
        }

        private void Print(string kind, string methodName, object[] args)
        {
            string list = string.Join(", ", (args ?? new object[0]).Select(a => a == null ? "null" : a.ToString()));
            Debug.Log("Android " + kind + ": " + m_ClassName + "." + methodName + "(" + list + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
