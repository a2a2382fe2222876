// Plain stand-in for part of Unity's engine, written for this project: Instantiate's copying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>Clones objects for Instantiate.</summary>
    internal static class Cloner
    {
        private static readonly MethodInfo memberwiseClone =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        private static readonly HashSet<Type> engineBases = new HashSet<Type>
        {
            typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour),
            typeof(Transform), typeof(RectTransform), typeof(GameObject), typeof(ScriptableObject)
        };

        private static readonly object keep = new object();

        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            GameObject source = Engine.GameObjectOf(original);
            if (source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Engine.BeginDefer();
            try
            {
                List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
                GameObject root = CloneTree(source, map, pairs);
                root.name = source.name + "(Clone)";
                Func<Object, Object> lookup = o =>
                {
                    Object m;
                    return !ReferenceEquals(o, null) && map.TryGetValue(o, out m) ? m : o;
                };
                foreach (KeyValuePair<Component, Component> pair in pairs)
                {
                    CopyFields(pair.Key, pair.Value, map);
                    // OnCloned has no counterpart in Unity's Component. Here it runs for each
                    // copied component right after that component's own fields are set, while
                    // components later in pairs are not yet copied.
                    pair.Value.OnCloned(pair.Key, lookup);
                }
                Transform t = root.transform;
                if (parent == null)
                {
                    t.position = source.transform.position;
                    t.rotation = source.transform.rotation;
                }
                else
                {
                    if (worldStays)
                    {
                        t.position = source.transform.position;
                        t.rotation = source.transform.rotation;
                        t.localScale = source.transform.lossyScale;
                    }
                    t.SetParent(parent, worldStays);
                }
                if (position.HasValue)
                {
                    t.position = position.Value;
                    t.rotation = rotation.Value;
                }
            }
            finally
            {
                Engine.EndDefer();
            }
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject clone = new GameObject(source.name);
            if (source.transform is RectTransform)
            {
                clone.AddComponent<RectTransform>();
            }
            clone.tag = source.tag;
            clone.layer = source.layer;
            clone.activeSelfValue = source.activeSelfValue;
            clone.transform.CopyLocal(source.transform);
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component c in source.components.ToArray())
            {
                if (c is Transform || c.dead)
                {
                    continue;
                }
                Component copy = Engine.AddComponent(clone, c.GetType(), false);
                Behaviour b = copy as Behaviour;
                if (b != null)
                {
                    b.enabledValue = ((Behaviour)c).enabledValue;
                }
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                GameObject childClone = CloneTree(child.gameObject, map, pairs);
                childClone.transform.m_Parent = clone.transform;
                clone.transform.children.Add(childClone.transform);
            }
            return clone;
        }

        /// <summary>Copies the instance fields declared below the engine's base classes.</summary>
        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            Dictionary<object, object> seen = new Dictionary<object, object>(ReferenceComparer.Instance);
            foreach (FieldInfo f in Fields(source.GetType()))
            {
                SetField(f, source, target, map, seen, 0);
            }
        }

        private static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] result;
            if (fieldCache.TryGetValue(type, out result))
            {
                return result;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            // Every instance field declared below the engine base classes is collected, public or
            // private, readonly, NonSerialized or an auto-property's backing field alike, so the
            // clone gets all of them. Unity's Instantiate copies only serialized fields (public
            // ones and those marked SerializeField) and leaves the rest at what the clone's
            // initializers set.
            for (Type k = type; k != null && k != typeof(object) && !engineBases.Contains(k); k = k.BaseType)
            {
                foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    list.Add(f);
                }
            }
            result = list.ToArray();
            fieldCache[type] = result;
            return result;
        }

        private static void SetField(FieldInfo f, object source, object target, Dictionary<Object, Object> map, Dictionary<object, object> seen, int depth)
        {
            object value = CopyValue(f.GetValue(source), map, seen, depth);
            if (value != keep)
            {
                f.SetValue(target, value);
            }
        }

        private static object Element(object value, Dictionary<Object, Object> map, Dictionary<object, object> seen, int depth)
        {
            object copy = CopyValue(value, map, seen, depth);
            return copy == keep ? value : copy;
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, Dictionary<object, object> seen, int depth)
        {
            if (value == null || value is string)
            {
                return value;
            }
            if (value is Delegate)
            {
                return keep;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum)
            {
                return value;
            }
            Object obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            if (depth > 16)
            {
                return keep;
            }
            object done;
            if (!type.IsValueType && seen.TryGetValue(value, out done))
            {
                return done;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                seen[value] = copy;
                // An array of rank above one keeps the shallow copy from Array.Clone, so its
                // elements are shared with the source. Unity does not serialize multidimensional
                // arrays, so its clone gets such a field from initializers instead.
                if (array.Rank == 1)
                {
                    for (int i = 0; i < copy.Length; i++)
                    {
                        copy.SetValue(Element(array.GetValue(i), map, seen, depth + 1), i);
                    }
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                seen[value] = list;
                foreach (object item in (IList)value)
                {
                    list.Add(Element(item, map, seen, depth + 1));
                }
                return list;
            }
            bool own = type.Namespace == null || !type.Namespace.StartsWith("System");
            if (type.IsValueType)
            {
                if (!own)
                {
                    return value;
                }
                // value is already a boxed copy; fix the references inside it
                foreach (FieldInfo f in Fields(type))
                {
                    if (!f.FieldType.IsPrimitive && !f.FieldType.IsEnum)
                    {
                        SetField(f, value, value, map, seen, depth + 1);
                    }
                }
                return value;
            }
            if (own && type.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = memberwiseClone.Invoke(value, null);
                seen[value] = copy;
                foreach (FieldInfo f in Fields(type))
                {
                    SetField(f, value, copy, map, seen, depth + 1);
                }
                return copy;
            }
            return keep;
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            internal static readonly ReferenceComparer Instance = new ReferenceComparer();

            public new bool Equals(object a, object b) => ReferenceEquals(a, b);

            public int GetHashCode(object o) => RuntimeHelpers.GetHashCode(o);
        }
    }
}
