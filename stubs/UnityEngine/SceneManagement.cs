// Stand-in for the Unity engine: scenes, whose objects the host builds when sceneLoaded is raised.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>The loaded scene.</summary>
    public struct Scene
    {
        public string name;

        public GameObject[] GetRootGameObjects() => SceneManager.roots.ToArray();
    }

    /// <summary>Loads a scene by unloading every scene object and raising sceneLoaded.</summary>
    public static class SceneManager
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static string activeName = "";
        static string pending;

        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { name = activeName };

        public static void LoadScene(string sceneName)
        {
            foreach (GameObject go in roots.ToArray())
            {
                go.DestroyNow();
            }
            activeName = sceneName;
            sceneLoaded?.Invoke(GetActiveScene());
        }

        /// <summary>Loads at the start of the next frame.</summary>
        public static void LoadSceneAsync(string sceneName) => pending = sceneName;

        internal static void LoadPending()
        {
            if (pending != null)
            {
                string sceneName = pending;
                pending = null;
                LoadScene(sceneName);
            }
        }

        internal static List<GameObject> All()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in roots)
            {
                Collect(root.transform, all);
            }
            return all;
        }

        static void Collect(Transform t, List<GameObject> all)
        {
            all.Add(t.gameObject);
            foreach (Transform child in t.children)
            {
                Collect(child, all);
            }
        }
    }
}
