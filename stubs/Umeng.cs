// Stand-in for the Umeng analytics package: nothing is sent anywhere; what would be reported is
// printed while logging is on (it is at first). Switching logging is always printed.
using UnityEngine;

namespace Umeng
{
    public class Analytics
    {
        internal static bool logEnabled = true;

        protected static void Report(string what)
        {
            if (logEnabled) Debug.Log("Umeng: " + what);
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) =>
            Report("started, app key " + appKey + ", channel " + channelId);

        public static void SetLogEnabled(bool value)
        {
            logEnabled = value;
            Debug.Log("Umeng: log " + (value ? "on" : "off"));
        }
    }

    public class GA : Analytics
    {
        public static void ProfileSignIn(string puid) => Report("profile " + puid + " signed in");
        public static void StartLevel(string level) => Report("level " + level + " started");
        public static void FinishLevel(string level) => Report("level " + level + " finished");
    }
}
