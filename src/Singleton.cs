using UnityEngine;

/// <summary>
/// Scene singleton: the live instance found in the scene, else a new GameObject named after T with
/// T added. It does not rely on its own Awake, since subclasses declare private ones.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance
    {
        get
        {
            T instance = FindObjectOfType<T>();
            if (instance == null)
            {
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }
}
