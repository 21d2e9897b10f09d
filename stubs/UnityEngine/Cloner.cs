// Stand-in for Unity's Instantiate copy (headless): copies a GameObject's whole hierarchy and every
// component's serialized fields, remapping references that point inside the original to the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const int MaxDepth = 10;

        // Returned by CopyValue for values Unity does not serialize: the clone keeps its own field value.
        private static readonly object Keep = new object();

        /// <summary>
        /// Builds the copy inactive, copies fields, places it (under `parent`, at `position` / `rotation`
        /// when given, else where the original is), then activates it as the original's activeSelf says, so
        /// Awake / OnEnable run after all copying. Returns the copy of `original` (GameObject or Component).
        /// </summary>
        internal static T Instantiate<T>(T original, Transform parent, bool hasPose, Vector3 position, Quaternion rotation)
            where T : Object
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                throw new NotSupportedException("Instantiate of a " + original.GetType().Name + " is not supported here");
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CreateTree(source, null, map);
            clone.m_Name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, pair.Value, c.GetType(), map, 0);
                }
            }
            Transform t = clone.m_Transform;
            if (parent != null)
            {
                t.SetParent(parent, false);
            }
            else
            {
                t.position = source.m_Transform.position;
                t.eulerAngles = source.m_Transform.eulerAngles;
            }
            if (hasPose)
            {
                t.position = position;
                t.eulerAngles = rotation.eulerAngles;
            }
            clone.SetActive(source.m_ActiveSelf);
            return (T)map[original];
        }

        private static GameObject CreateTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            Transform st = source.m_Transform;
            var go = new GameObject(source.name, parent != null && source.m_ActiveSelf, st is RectTransform, parent, false);
            go.tag = source.tag;
            Transform t = go.m_Transform;
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalEuler = st.m_LocalEuler;
            t.m_LocalScale = st.m_LocalScale;
            map[source] = go;
            map[st] = t;
            foreach (Component c in source.m_Components)
            {
                if (!(c is Transform) && !c.m_Destroyed)
                {
                    map[c] = Host.NewComponent(go, c.GetType());
                }
            }
            foreach (Transform child in st.m_Children)
            {
                CreateTree(child.m_GameObject, t, map);
            }
            return go;
        }

        /// <summary>
        /// Unity's serialized fields: public or [SerializeField], not static, const, readonly,
        /// [NonSerialized] or delegates.
        /// </summary>
        private static bool IsSerialized(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                && !typeof(Delegate).IsAssignableFrom(f.FieldType);
        }

        private static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map, int depth)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (!IsSerialized(f))
                    {
                        continue;
                    }
                    object value = CopyValue(f.GetValue(source), map, depth);
                    if (value != Keep)
                    {
                        f.SetValue(target, value);
                    }
                }
            }
        }

        /// <summary>
        /// Objects inside the original map to the copy's counterpart, others stay; arrays and List&lt;T&gt;
        /// are copied element-wise; [Serializable] classes and structs (not System's) field by field;
        /// primitives, strings, enums and other structs as they are. Other classes are not serialized by
        /// Unity: the copy keeps its own value (Keep).
        /// </summary>
        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is decimal)
            {
                return value;
            }
            if (value is Array array)
            {
                if (array.Rank != 1)
                {
                    return Keep;
                }
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Element(array.GetValue(i), map, depth), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    copy.Add(Element(item, map, depth));
                }
                return copy;
            }
            bool userSerializable = (type.Attributes & TypeAttributes.Serializable) != 0
                && !(type.Namespace ?? "").StartsWith("System");
            if (userSerializable)
            {
                if (depth >= MaxDepth)
                {
                    return Keep;
                }
                object copy = type.IsValueType ? Activator.CreateInstance(type) : NewInstance(type);
                CopyFields(value, copy, type, map, depth + 1);
                return copy;
            }
            return type.IsValueType ? value : Keep;
        }

        private static object Element(object item, Dictionary<Object, Object> map, int depth)
        {
            object copy = CopyValue(item, map, depth + 1);
            return copy == Keep ? item : copy;
        }

        private static object NewInstance(Type type)
        {
            try
            {
                return Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(type);
            }
        }
    }
}
