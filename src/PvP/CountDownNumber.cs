using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Ticks the numbers of the room preview, from max down to min, one a second.
/// </summary>
public class CountDownNumber : MonoBehaviour
{
    private Coroutine counting;

    public static CountDownNumber CreateClockInstance(bool dontDestroyOnLoad)
    {
        CountDownNumber counter = new GameObject("CountDownNumber").AddComponent<CountDownNumber>();
        if (dontDestroyOnLoad)
        {
            DontDestroyOnLoad(counter.gameObject);
        }
        return counter;
    }

    public void StartCount(int min, int max, Action<int> onTick)
    {
        StopCount();
        counting = StartCoroutine(ICount(min, max, onTick));
    }

    public void StopCount()
    {
        StopCoroutine(counting);
        counting = null;
    }

    IEnumerator ICount(int min, int max, Action<int> onTick)
    {
        for (int value = max; value >= min; value--)
        {
            onTick(value);
            yield return new WaitForSeconds(1f);
        }
        counting = null;
    }
}
