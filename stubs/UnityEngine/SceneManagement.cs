// Stand-in for the Unity engine's scene management (not the real engine): the host registers
// each scene by name with the code that builds its objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded => name != null && SceneManager.loaded.Contains(name);
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<string> loaded = new List<string>();
        /// <summary>New objects belong to the scene being built, else to the active scene.</summary>
        internal static string building, active;

        internal static void Clear() { builders.Clear(); loaded.Clear(); building = active = null; }

        public static void RegisterScene(string name, Action build) => builders[name] = build;

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (mode == LoadSceneMode.Single) { loaded.ToList().ForEach(UnloadSceneAsync); active = sceneName; }
            loaded.Add(sceneName);
            building = sceneName;
            Engine.loading++;
            try { builders[sceneName](); }
            finally { Engine.loading--; building = null; }
            // All Awakes of the scene run now; the Starts wait for the next frame.
            foreach (GameObject g in Engine.objects.Where(g => g.scene == sceneName && g.transform.parent is null).ToList()) { Engine.Awaken(g); }
        }

        public static void UnloadSceneAsync(string sceneName)
        {
            loaded.Remove(sceneName);
            foreach (GameObject g in Engine.objects.Where(g => g.transform.root.gameObject.scene == sceneName).ToList()) { Object.Destroy(g); }
        }

        public static Scene GetSceneByName(string name) => new Scene { name = loaded.Contains(name) ? name : null };
        public static void SetActiveScene(Scene scene) => active = scene.name;
    }
}
