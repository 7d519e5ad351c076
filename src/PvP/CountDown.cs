using UnityEngine;

/// <summary>
/// What the PvP counters share: made on their own GameObject, one count running at a time.
/// </summary>
public class CountDown<T> : MonoBehaviour where T : CountDown<T>
{
    protected Coroutine counting;

    public static T CreateClockInstance(bool dontDestroyOnLoad)
    {
        T counter = new GameObject(typeof(T).Name).AddComponent<T>();
        if (dontDestroyOnLoad)
        {
            DontDestroyOnLoad(counter.gameObject);
        }
        return counter;
    }

    public void StopCount()
    {
        StopCoroutine(counting);
        counting = null;
    }
}
