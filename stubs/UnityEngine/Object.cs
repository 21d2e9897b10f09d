// Stand-in for UnityEngine's Object (headless): name, Instantiate, Destroy at the end of the frame, and the
// "destroyed equals null" comparisons that the scripts' `if (x)` and `x == null` checks rely on.
namespace UnityEngine
{
    public class Object
    {
        private static int s_NextId;

        internal readonly int m_Id = ++s_NextId;
        internal string m_Name = "";
        internal bool m_Destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return m_Name;
        }

        internal virtual void SetName(string value)
        {
            m_Name = value ?? "";
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return m_Id;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null || x.m_Destroyed;
            bool yNull = (object)y == null || y.m_Destroyed;
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return exists != null;
        }

        /// <summary>
        /// Copies a GameObject (or a Component's GameObject) with its whole hierarchy; see Cloner.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return Cloner.Instantiate(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Cloner.Instantiate(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Cloner.Instantiate(original, parent, true, position, rotation);
        }

        /// <summary>
        /// Destroys a GameObject (with its children) or a Component at the end of the frame, or once
        /// `t` seconds of scaled time have passed, with that frame's Invokes.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if ((object)obj == null)
            {
                return;
            }
            Host.ScheduleDestroy(obj, t);
        }
    }
}
