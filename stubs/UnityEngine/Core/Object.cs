// Plain stand-in for part of Unity's engine, written for this project: Object and ScriptableObject.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Base of everything the engine owns; a destroyed Object compares equal to null.</summary>
    public class Object
    {
        private static int nextId;
        private readonly int instanceId = ++nextId;
        private string objectName = "";

        /// <summary>Set once the object is really gone (end of the frame of Destroy).</summary>
        internal bool dead;

        /// <summary>The object's name (a component shares its GameObject's name).</summary>
        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return objectName;
        }

        internal virtual void SetName(string value)
        {
            objectName = value ?? "";
        }

        /// <summary>A number unique to this object.</summary>
        public int GetInstanceID()
        {
            return instanceId;
        }

        /// <summary>"name (Type)".</summary>
        public override string ToString()
        {
            return dead ? "null" : name + " (" + GetType().FullName + ")";
        }

        /// <summary>Reference equality that treats destroyed objects as null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.dead;
            bool bNull = ReferenceEquals(b, null) || b.dead;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        /// <summary>Negation of ==.</summary>
        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>True when the object exists and is not destroyed.</summary>
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.dead;
        }

        /// <summary>Equal when the same object; a destroyed object also equals null.</summary>
        public override bool Equals(object other)
        {
            return other == null ? dead : ReferenceEquals(this, other);
        }

        /// <summary>The instance id.</summary>
        public override int GetHashCode()
        {
            return instanceId;
        }

        #region Instantiate

        /// <summary>Clones an object (a GameObject with its whole hierarchy) into the active scene.</summary>
        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null, false, null, null);
        }

        /// <summary>Clones under a parent, keeping the original's local transform values.</summary>
        public static Object Instantiate(Object original, Transform parent)
        {
            return Cloner.Clone(original, parent, false, null, null);
        }

        /// <summary>Clones under a parent; with instantiateInWorldSpace the world transform is kept instead.</summary>
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return Cloner.Clone(original, parent, instantiateInWorldSpace, null, null);
        }

        /// <summary>Clones at a world position and rotation.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, null, false, position, rotation);
        }

        /// <summary>Clones under a parent at a world position and rotation.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Cloner.Clone(original, parent, false, position, rotation);
        }

        /// <summary>Typed clone.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, null, null);
        }

        /// <summary>Typed clone under a parent.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, false, null, null);
        }

        /// <summary>Typed clone under a parent, optionally keeping the world transform.</summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Cloner.Clone(original, parent, worldPositionStays, null, null);
        }

        /// <summary>Typed clone at a world position and rotation.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, position, rotation);
        }

        /// <summary>Typed clone under a parent at a world position and rotation.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, false, position, rotation);
        }

        #endregion

        #region Destroy and find

        /// <summary>Destroys the object at the end of the frame (or t seconds of game time later).</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj)
            {
                Engine.QueueDestroy(obj, t);
            }
        }

        /// <summary>Destroys the object now.</summary>
        public static void DestroyImmediate(Object obj)
        {
            if (obj)
            {
                Engine.DestroyNow(obj);
            }
        }

        /// <summary>Keeps the object's root alive across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = Engine.GameObjectOf(target);
            if (go)
            {
                Engine.MoveToScene(go.transform.root.gameObject, SceneManager.DontDestroy);
            }
        }

        /// <summary>The first live object of that type on an active GameObject.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        /// <summary>The first live object of that type on an active GameObject.</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Engine.FindAll(type))
            {
                return o;
            }
            return null;
        }

        /// <summary>Every live object of that type on active GameObjects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in Engine.FindAll(typeof(T)))
            {
                list.Add((T)o);
            }
            return list.ToArray();
        }

        /// <summary>Every live object of that type on active GameObjects.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            return new List<Object>(Engine.FindAll(type)).ToArray();
        }

        #endregion
    }

    /// <summary>A data asset object.</summary>
    public class ScriptableObject : Object
    {
        /// <summary>Creates an instance (Awake and OnEnable are sent, as Unity does).</summary>
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        /// <summary>Creates an instance (Awake and OnEnable are sent, as Unity does).</summary>
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            Engine.SendMessage(so, "Awake", null, false);
            Engine.SendMessage(so, "OnEnable", null, false);
            return so;
        }
    }
}
