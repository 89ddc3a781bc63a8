// Stand-in for the GameAnalytics SDK: a progression event is kept and printed; nothing is sent.
using System;
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus
    {
        Complete
    }

    public static class GameAnalytics
    {
        /// <summary>
        /// The events in the order they were made, as "status:progression01:progression02:score".
        /// </summary>
        public static List<string> ProgressionEvents { get; } = new List<string>();

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score)
        {
            var progressionEvent = $"{progressionStatus}:{progression01}:{progression02}:{score}";
            ProgressionEvents.Add(progressionEvent);
            Console.Error.WriteLine("Analytics: " + progressionEvent);
        }
    }
}
