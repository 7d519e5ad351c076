using UnityEngine;

/// <summary>
/// Singleton for the PvP services; they outlive scene loads, since a match spans the room and the
/// game-play scenes.
/// </summary>
public class PvPSington<T> : Singleton<T> where T : MonoBehaviour
{
    protected virtual void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
