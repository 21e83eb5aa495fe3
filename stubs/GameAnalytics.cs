// Stand-in for the GameAnalytics SDK (not served by any registry): each call is printed as a line.
using System;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Start, Complete, Fail }

    public static class GameAnalytics
    {
        public static void Initialize() => Console.WriteLine("GameAnalytics.Initialize");

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01) =>
            Console.WriteLine("GameAnalytics.NewProgressionEvent " + progressionStatus + " \"" + progression01 + "\"");
    }
}
