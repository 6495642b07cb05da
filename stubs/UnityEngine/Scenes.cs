// Stand-in for the game engine (UnityEngine): UnityEngine.SceneManagement (scene loads are recorded and announced, no scene files).
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; private set; }
    }

    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public static class SceneManager
    {
        private static Scene _active = new Scene(string.Empty);
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => _active;
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        // Records the name and raises sceneLoaded; objects are left alone (the start builds them itself).
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Console.WriteLine("Loading scene: " + sceneName);
            var scene = new Scene(sceneName);
            if (mode == LoadSceneMode.Single)
                _active = scene;
            var handler = sceneLoaded;
            if (handler != null)
                handler(scene, mode);
        }

        internal static void Reset()
        {
            _active = new Scene(string.Empty);
            sceneLoaded = null;
        }
    }
}
