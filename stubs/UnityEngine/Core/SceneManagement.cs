// Plain stand-in for part of Unity's engine, written for this project: scenes and AsyncOperation.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>A background operation (scene load); yield it to wait until it is done.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal bool started;
        private bool done;

        /// <summary>0..0.9 while loading, 1 when done.</summary>
        public float progress { get; internal set; }

        /// <summary>True once the operation finished (the scene is active).</summary>
        public bool isDone
        {
            get { return done; }
        }

        /// <summary>When false, the load holds at progress 0.9.</summary>
        public bool allowSceneActivation { get; set; } = true;

        /// <summary>Scheduling priority (unused).</summary>
        public int priority { get; set; }

        /// <summary>Raised when the operation is done.</summary>
        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            done = true;
            progress = 1f;
            if (completed != null)
            {
                completed(this);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>How a scene is loaded.</summary>
    public enum LoadSceneMode
    {
        /// <summary>Replaces the open scenes.</summary>
        Single = 0,
        /// <summary>Adds to the open scenes (treated as Single here).</summary>
        Additive = 1
    }

    /// <summary>The engine's record of one scene.</summary>
    internal sealed class SceneData
    {
        internal string name;
        internal int handle;
        internal int buildIndex = -1;
        internal bool loaded = true;
    }

    /// <summary>A handle to a scene.</summary>
    public struct Scene : IEquatable<Scene>
    {
        private readonly SceneData data;

        internal Scene(SceneData data)
        {
            this.data = data;
        }

        /// <summary>The scene's name.</summary>
        public string name
        {
            get { return data == null ? null : data.name; }
        }

        /// <summary>Build index (-1: scenes here are built by code, not listed in build settings).</summary>
        public int buildIndex
        {
            get { return data == null ? -1 : data.buildIndex; }
        }

        /// <summary>A number unique to the scene.</summary>
        public int handle
        {
            get { return data == null ? 0 : data.handle; }
        }

        /// <summary>Whether the scene is loaded.</summary>
        public bool isLoaded
        {
            get { return data != null && data.loaded; }
        }

        /// <summary>Whether this handle names a scene.</summary>
        public bool IsValid()
        {
            return data != null;
        }

        /// <summary>The scene's root objects, in creation order.</summary>
        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in Engine.Objects)
            {
                if (!go.dead && data != null && go.sceneData == data && go.transform.parent == null)
                {
                    roots.Add(go);
                }
            }
            return roots.ToArray();
        }

        /// <summary>Number of root objects.</summary>
        public int rootCount
        {
            get { return GetRootGameObjects().Length; }
        }

        /// <summary>Same scene.</summary>
        public bool Equals(Scene other)
        {
            return ReferenceEquals(data, other.data);
        }

        /// <summary>Same scene.</summary>
        public override bool Equals(object obj)
        {
            return obj is Scene && Equals((Scene)obj);
        }

        /// <summary>The handle.</summary>
        public override int GetHashCode()
        {
            return handle;
        }

        /// <summary>Same scene.</summary>
        public static bool operator ==(Scene a, Scene b)
        {
            return a.Equals(b);
        }

        /// <summary>Different scenes.</summary>
        public static bool operator !=(Scene a, Scene b)
        {
            return !a.Equals(b);
        }
    }

    /// <summary>Loads scenes through the builders the host registered.</summary>
    public static class SceneManager
    {
        private static int nextHandle;

        internal static SceneData Active = NewScene("");
        internal static readonly SceneData DontDestroy = NewScene("DontDestroyOnLoad");
        internal static readonly SceneData Asset = NewScene("(assets)");

        /// <summary>Loads the scene at the start of the next frame, replacing the current one.</summary>
        public static void LoadScene(string sceneName)
        {
            Host.RequestLoad(sceneName);
        }

        /// <summary>Loads the scene at the start of the next frame.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            LoadScene(sceneName);
        }

        /// <summary>Loads the scene over a few frames; progress holds at 0.9 until allowSceneActivation.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            op.sceneName = sceneName;
            Host.RequestLoadAsync(op);
            return op;
        }

        /// <summary>Loads the scene over a few frames.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return LoadSceneAsync(sceneName);
        }

        /// <summary>The scene new objects go to.</summary>
        public static Scene GetActiveScene()
        {
            return new Scene(Active);
        }

        internal static void Activate(string name)
        {
            Active.loaded = false;
            Active = NewScene(name);
            Time.MarkLevelLoad();
        }

        internal static void ResetScenes()
        {
            Active.loaded = false;
            Active = NewScene("");
        }

        private static SceneData NewScene(string name)
        {
            return new SceneData { name = name, handle = ++nextHandle };
        }
    }
}
