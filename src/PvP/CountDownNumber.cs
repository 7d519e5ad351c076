using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Ticks the numbers of the room preview, from max down to min, one a second.
/// </summary>
public class CountDownNumber : CountDown<CountDownNumber>
{
    public void StartCount(int min, int max, Action<int> onTick)
    {
        StopCount();
        counting = StartCoroutine(ICount(min, max, onTick));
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
