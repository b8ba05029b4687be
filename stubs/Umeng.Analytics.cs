// Stand-in for the Umeng analytics SDK (a plain stand-in, no analytics service): prints each call.
using System;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) => Console.WriteLine("Analytics.StartWithAppKeyAndChannelId " + appKey + " " + channelId);

        public static void onPause() => Console.WriteLine("Analytics.onPause");

        public static void onResume() => Console.WriteLine("Analytics.onResume");

        public static void onKillProcess() => Console.WriteLine("Analytics.onKillProcess");
    }
}
