// Stand-in for the game engine (Unity): scene loading. The scenes themselves are host data: the
// host builds the named scene in its sceneLoaded handler.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene activeScene;
        private static string pendingScene;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        /// <summary>
        /// As the engine, the load happens at the end of the current frame: the objects of the
        /// current scene that are not kept by DontDestroyOnLoad are destroyed, then the new one is
        /// built.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            pendingScene = sceneName;
        }

        internal static void LoadPendingScene()
        {
            if (pendingScene == null)
            {
                return;
            }
            string sceneName = pendingScene;
            pendingScene = null;
            foreach (GameObject go in new List<GameObject>(Engine.liveObjects))
            {
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad)
                {
                    Engine.DestroyGameObject(go);
                }
            }
            activeScene.name = sceneName;
            Debug.Log("Scene loaded: " + sceneName);
            if (sceneLoaded != null)
            {
                sceneLoaded(activeScene, LoadSceneMode.Single);
            }
        }

        internal static void Reset()
        {
            pendingScene = null;
            activeScene.name = null;
        }
    }
}
