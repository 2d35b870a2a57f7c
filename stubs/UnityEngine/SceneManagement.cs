// Stand-in for the Unity engine (not the engine itself): scenes. The host registers a builder per
// scene name (SceneManager.Register); LoadScene destroys every root not kept by DontDestroyOnLoad,
// runs the builder with Awake held, then activates the new scene (Awake/OnEnable; Start next frame).
// Also the namespaces UnityEngine.AI and UnityEngine.XR, which the scripts only name in a using.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
        /// <summary>Roots of the loaded scene, inactive ones included; DontDestroyOnLoad roots are listed too.</summary>
        public GameObject[] GetRootGameObjects() => EngineLoop.roots.Where(r => !r.destroyed).ToArray();
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static Scene active = new Scene("");

        /// <summary>Stand-in only: the builder that makes the scene's objects.</summary>
        public static void Register(string name, Action build)
        {
            scenes.RemoveAll(s => s.name == name);
            scenes.Add((name, build));
        }
        internal static int IndexOf(string name) => scenes.FindIndex(s => s.name == name);

        public static Scene GetActiveScene() => active;

        /// <summary>At once outside a frame; inside one, at the end of that frame. Unknown names throw.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (IndexOf(sceneName) < 0) throw new ArgumentException($"Scene '{sceneName}' couldn't be loaded: no builder registered under that name.");
            if (EngineLoop.InFrame) EngineLoop.pendingScene = sceneName;
            else LoadNow(sceneName);
        }

        internal static void LoadNow(string name)
        {
            var build = scenes[IndexOf(name)].build;
            foreach (var r in EngineLoop.roots.ToArray()) if (!r.keep) EngineLoop.DestroyNow(r);
            active = new Scene(name);
            EngineLoop.Build(build, false);
        }
    }
}

namespace UnityEngine.AI
{
    // Named only by a script's using; this marker makes the namespace exist.
    internal static class NamespaceMarker { }
}

namespace UnityEngine.XR
{
    // Named only by a script's using; this marker makes the namespace exist.
    internal static class NamespaceMarker { }
}
