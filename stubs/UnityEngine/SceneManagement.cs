// Stand-in for the Unity engine, not the engine itself: the members that the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }

    /// <summary>
    /// Scene files are not written: the host registers, by name, the code that builds a scene.
    /// </summary>
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static string loadedScene;
        private static string pendingScene;

        public static void Register(string sceneName, Action build)
        {
            scenes[sceneName] = build;
        }

        public static void LoadScene(string sceneName)
        {
            pendingScene = sceneName;
        }

        public static Scene GetSceneByName(string name)
        {
            return new Scene(name == loadedScene ? name : null);
        }

        public static Scene GetActiveScene()
        {
            return new Scene(loadedScene);
        }

        // At the end of the frame the loaded scene's objects are replaced by the new scene's.
        internal static void LoadPending()
        {
            if (pendingScene != null)
            {
                Engine.Clear();
                loadedScene = pendingScene;
                pendingScene = null;
                scenes[loadedScene]();
            }
        }
    }
}
