// Stand-in for the game engine (Unity): assets loaded by name. The prefabs are layouts that the
// host registers, as the engine's asset folders hold them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static T Load<T>(string path) where T : Object
        {
            GameObject prefab;
            return prefabs.TryGetValue(path, out prefab) ? prefab as T : null;
        }

        /// <summary>
        /// The host's part: the prefab at path, whose copies the build function makes.
        /// </summary>
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            prefabs[path] = new GameObject(path, build);
        }
    }
}
