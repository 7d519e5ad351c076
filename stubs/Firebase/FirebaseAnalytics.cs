// Stand-in for Firebase analytics: events and user properties are logged to the console.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        /// <summary>
        /// Unlike Firebase, which queues each event for upload to its servers, this stub keeps
        /// nothing.
        /// </summary>
        public static void LogEvent(string name)
        {
            Debug.Log("[Analytics] " + name);
        }

        public static void LogEvent(string name, string parameterName, long parameterValue)
        {
            Debug.Log("[Analytics] " + name + " " + parameterName + "=" + parameterValue);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Debug.Log("[Analytics] " + name + " " + parameterName + "=" + parameterValue);
        }

        public static void SetUserProperty(string name, string property)
        {
            Debug.Log("[Analytics] user property " + name + "=" + property);
        }
    }
}
