// Stand-in for Google Play Instant: the launch intent's extras are read from the environment
// variable of the same name (unset: no extra).
using System;

namespace GooglePlayInstant
{
    public static class InstallLauncher
    {
        public static string GetPostInstallIntentStringExtra(string name)
        {
            return Environment.GetEnvironmentVariable(name);
        }
    }
}
