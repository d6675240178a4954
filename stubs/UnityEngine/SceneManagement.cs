// Stand-in for the Unity engine's scene manager: scenes are played blank; loading keeps the build index and raises sceneLoaded.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int handle;
        public int buildIndex { get; internal set; }
        /// <summary>
        /// The name is built from the build index, so index 3 gives "Scene3", unlike Unity, which
        /// gives the scene asset's name.
        /// </summary>
        public string name { get { return "Scene" + buildIndex; } }
        public bool isLoaded { get { int h = handle; return SceneManager.loaded.Any(s => s.handle == h); } }
        public bool IsValid() { return handle != 0; }
        public GameObject[] GetRootGameObjects()
        {
            int h = handle;
            return SceneGraph.roots.Where(g => g.ownerScene.handle == h).ToArray();
        }
        public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
        public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
        public override bool Equals(object o) { return o is Scene && ((Scene)o).handle == handle; }
        public override int GetHashCode() { return handle; }
    }

    public static class SceneManager
    {
        internal static readonly List<Scene> loaded = new List<Scene> { new Scene { handle = 1, buildIndex = 0 } };
        private static Scene active = loaded[0];
        private static int nextHandle = 2;
        private static readonly List<AsyncOperation> pending = new List<AsyncOperation>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        public static int sceneCount { get { return loaded.Count; } }
        public static Scene GetActiveScene() { return active; }
        public static Scene GetSceneAt(int index) { return loaded[index]; }
        public static bool SetActiveScene(Scene scene) { if (!scene.isLoaded) return false; active = scene; return true; }

        public static void LoadScene(int buildIndex) { LoadScene(buildIndex, LoadSceneMode.Single); }
        public static void LoadScene(int buildIndex, LoadSceneMode mode) { LoadSceneAsync(buildIndex, mode); }
        public static void LoadScene(string sceneName) { LoadScene(IndexOf(sceneName)); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(IndexOf(sceneName), LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int buildIndex) { return LoadSceneAsync(buildIndex, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int buildIndex, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation { readyFrame = Time.frameCount + 1 };
            op.onDone = () => Load(buildIndex, mode);
            pending.Add(op);
            return op;
        }
        private static int IndexOf(string sceneName)
        {
            int i;
            // Only the digits of the name count, so "Level12" loads index 12 and a name with no
            // digits loads index 0, unlike Unity, which looks the name up in the build settings.
            return int.TryParse(new string(sceneName.Where(char.IsDigit).ToArray()), out i) ? i : 0;
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            AsyncOperation op = new AsyncOperation { readyFrame = Time.frameCount + 1 };
            op.onDone = () => Unload(scene);
            pending.Add(op);
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(int buildIndex)
        {
            return UnloadSceneAsync(loaded.LastOrDefault(s => s.buildIndex == buildIndex));
        }

        internal static void ProcessPending()
        {
            foreach (AsyncOperation op in pending.ToArray())
                if (op.isDone) pending.Remove(op);
        }

        private static void Load(int buildIndex, LoadSceneMode mode)
        {
            Scene scene = new Scene { handle = nextHandle++, buildIndex = buildIndex };
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject g in SceneGraph.roots.ToArray())
                    if (!g.dontDestroy) SceneGraph.DestroyNow(g);
                Scene[] old = loaded.ToArray();
                loaded.Clear();
                foreach (Scene s in old) if (sceneUnloaded != null) sceneUnloaded(s);
            }
            loaded.Add(scene);
            if (mode == LoadSceneMode.Single) active = scene;
            if (sceneLoaded != null) sceneLoaded(scene, mode);
        }

        private static void Unload(Scene scene)
        {
            foreach (GameObject g in scene.GetRootGameObjects()) SceneGraph.DestroyNow(g);
            loaded.RemoveAll(s => s.handle == scene.handle);
            if (active == scene && loaded.Count > 0) active = loaded[0];
            if (sceneUnloaded != null) sceneUnloaded(scene);
        }
    }
}
