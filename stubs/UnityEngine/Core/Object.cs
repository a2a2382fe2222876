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

        public string name
        {
            get => GetName();
            set => SetName(value);
        }

        internal virtual string GetName() => objectName;

        internal virtual void SetName(string value) => objectName = value ?? "";

        public int GetInstanceID() => instanceId;

        public override string ToString() => dead ? "null" : name + " (" + GetType().FullName + ")";

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.dead;
            bool bNull = ReferenceEquals(b, null) || b.dead;
            // Any two destroyed objects compare equal here. Unity treats a destroyed object as
            // null only against a real null reference, so there two distinct destroyed objects are
            // unequal.
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.dead;

        public override bool Equals(object other) => other == null ? dead : ReferenceEquals(this, other);

        public override int GetHashCode() => instanceId;

        #region Instantiate

        public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, null, null);

        public static Object Instantiate(Object original, Transform parent) => Cloner.Clone(original, parent, false, null, null);

        /// <summary>Clones under a parent; with instantiateInWorldSpace the world transform is kept instead.</summary>
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return Cloner.Clone(original, parent, instantiateInWorldSpace, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, null, false, position, rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Cloner.Clone(original, parent, false, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, null, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Cloner.Clone(original, parent, worldPositionStays, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, false, position, rotation);
        }

        #endregion

        #region Destroy and find

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj)
            {
                Engine.QueueDestroy(obj, t);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = Engine.GameObjectOf(target);
            if (go)
            {
                // A child object moves its whole root hierarchy here. Unity applies
                // DontDestroyOnLoad only to root objects and logs a warning for others.
                Engine.MoveToScene(go.transform.root.gameObject, SceneManager.DontDestroy);
            }
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Engine.FindAll(type))
            {
                return o;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in Engine.FindAll(typeof(T)))
            {
                list.Add((T)o);
            }
            return list.ToArray();
        }

        #endregion
    }

    /// <summary>A data asset object.</summary>
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            Engine.SendMessage(so, "Awake", null, false);
            Engine.SendMessage(so, "OnEnable", null, false);
            return so;
        }

        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
    }
}
