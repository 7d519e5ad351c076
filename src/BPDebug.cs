/*
 * Routes a message to Unity's console as an error or a plain log.
 */
using UnityEngine;

public static class BPDebug
{
    public static void LogMessage(string message, bool isError = false)
    {
        if (isError)
        {
            Debug.LogError(message);
        }
        else
        {
            Debug.Log(message);
        }
    }
}
