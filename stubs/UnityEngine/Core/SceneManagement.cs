// Plain stand-in for part of Unity's engine, written for this project: scenes and AsyncOperation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A background operation (scene load); yield it to wait until it is done.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal bool started;
        private bool done;

        public float progress { get; internal set; }

        public bool isDone => done;

        public bool allowSceneActivation { get; set; } = true;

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
    /// <summary>The engine's record of one scene.</summary>
    internal sealed class SceneData
    {
        internal string name;
        internal int handle;
        internal bool loaded = true;
    }

    /// <summary>A handle to a scene.</summary>
    public struct Scene : IEquatable<Scene>
    {
        private readonly SceneData data;

        internal Scene(SceneData data) => this.data = data;

        public string name => data == null ? null : data.name;

        public int handle => data == null ? 0 : data.handle;

        public GameObject[] GetRootGameObjects()
        {
            // The loaded flag is not checked here, so this returns normally for a scene that is no
            // longer loaded, whereas Unity throws an ArgumentException.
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

        public bool Equals(Scene other) => ReferenceEquals(data, other.data);

        public override bool Equals(object obj) => obj is Scene && Equals((Scene)obj);

        public override int GetHashCode() => handle;

        public static bool operator ==(Scene a, Scene b) => a.Equals(b);

        public static bool operator !=(Scene a, Scene b) => !a.Equals(b);
    }

    /// <summary>Loads scenes through the builders the host registered.</summary>
    public static class SceneManager
    {
        private static int nextHandle;

        internal static SceneData Active = NewScene("");
        internal static readonly SceneData DontDestroy = NewScene("DontDestroyOnLoad");
        internal static readonly SceneData Asset = NewScene("(assets)");

        public static void LoadScene(string sceneName) => Host.RequestLoad(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            op.sceneName = sceneName;
            Host.RequestLoadAsync(op);
            return op;
        }

        public static Scene GetActiveScene() => new Scene(Active);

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

        private static SceneData NewScene(string name) => new SceneData { name = name, handle = ++nextHandle };
    }
}
