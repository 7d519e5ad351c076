// Stand-in for the internet time lookup: answers the same clock as AsynDateTime.
using System;

public class TimeFromToGoogle : Singleton<TimeFromToGoogle>
{
    public DateTime Now()
    {
        return AsynDateTime.Instance.now;
    }

    public DateTime TimeGoogle()
    {
        return AsynDateTime.Instance.now;
    }
}
