// Stand-in for the Unity engine: scenes (built by registered builders), scene loading and
// Resources (registered assets and prefabs).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string active = "";

        /// <summary>The builder that makes a scene's objects (stand-in only).</summary>
        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        /// <summary>The scene changes at the end of the frame; DontDestroyOnLoad objects stay.</summary>
        public static void LoadScene(string sceneName)
        {
            if (Known(sceneName)) Engine.pendingScene = sceneName;
        }

        /// <summary>Progress climbs to 0.9 over frames, waits there while allowSceneActivation is false, then the scene loads.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Known(sceneName)) return null;
            AsyncOperation op = new AsyncOperation { scene = sceneName };
            Engine.loads.Add(op);
            return op;
        }

        public static Scene GetActiveScene() => new Scene { name = active };

        static bool Known(string sceneName)
        {
            if (builders.ContainsKey(sceneName)) return true;
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return false;
        }

        /// <summary>Destroys the old scene's objects and builds the new one; its scripts wake after the build.</summary>
        internal static void Swap()
        {
            string sceneName = Engine.pendingScene;
            AsyncOperation op = Engine.pendingLoad;
            Engine.pendingScene = null;
            Engine.pendingLoad = null;
            foreach (GameObject g in Engine.objs.ToArray())
            {
                if (!g.destroyed && g.transform.parent == null && !g.kept) Engine.Kill(g);
            }
            active = sceneName;
            Engine.building++;
            try { builders[sceneName](); }
            catch (Exception e) { Debug.LogException(e); }
            finally { Engine.EndBuild(); }
            if (op != null) { op.isDone = true; op.progress = 1; Engine.loads.Remove(op); }
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.SceneManagement;

    public class AsyncOperation
    {
        internal string scene;
        int steps;

        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }

        internal void Advance()
        {
            if (steps < 9) progress = ++steps / 10f;
            else if (allowSceneActivation && Engine.pendingLoad != this)
            {
                Engine.pendingScene = scene;
                Engine.pendingLoad = this;
            }
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();

        /// <summary>An asset Load returns (stand-in only).</summary>
        public static void Register(string path, Object asset) => assets[path] = asset;

        /// <summary>A prefab: built on first Load without any lifecycle, kept outside every scene (stand-in only).</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build) => prefabs[path] = build;

        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out Object asset)) return asset;
            if (!prefabs.TryGetValue(path, out Func<GameObject> build)) return null;
            Engine.prefabBuilds++;
            try { return assets[path] = build(); }
            finally { Engine.prefabBuilds--; }
        }
    }
}
