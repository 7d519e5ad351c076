// Stand-in for the internet time server: the server is not reached. Time is this machine's UTC
// clock as read when the stand-in starts, plus the engine's run time, so it moves with the frames.
using System;
using UnityEngine;

public class AsynDateTime
{
    public static readonly AsynDateTime Instance = new AsynDateTime();

    private DateTime startUtc = DateTime.UtcNow;
    private float startRealtime = Time.realtimeSinceStartup;

    public DateTime now
    {
        get { return startUtc.AddSeconds(Time.realtimeSinceStartup - startRealtime); }
    }

    /// <summary>
    /// Takes the clock again, as a new answer from the time server would.
    /// </summary>
    public void AsynInternetTime()
    {
        startUtc = DateTime.UtcNow;
        startRealtime = Time.realtimeSinceStartup;
    }
}
