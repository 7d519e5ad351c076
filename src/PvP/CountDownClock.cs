using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Counts down to an end time on AsynDateTime's clock, ticking the time left as hh:mm:ss every
/// second, and calls onEnd when it reaches zero.
/// </summary>
public class CountDownClock : CountDown<CountDownClock>
{
    public void StartCountDown(DateTime end, Action<string> onTick, Action onEnd)
    {
        StopCount();
        counting = StartCoroutine(ICountDown(end, onTick, onEnd));
    }

    IEnumerator ICountDown(DateTime end, Action<string> onTick, Action onEnd)
    {
        TimeSpan left = end - AsynDateTime.Instance.now;
        while (left.TotalSeconds >= 1)
        {
            onTick(string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds));
            yield return new WaitForSeconds(1f);
            left = end - AsynDateTime.Instance.now;
        }
        onTick("00:00:00");
        counting = null;
        onEnd();
    }
}
