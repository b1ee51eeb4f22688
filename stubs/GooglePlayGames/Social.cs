// Stand-in for UnityEngine.Social as Google Play Games serves it: reported scores and achievement progress are kept, and each report succeeds on the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Social
    {
        public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        public static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            if (callback != null) Engine.RunNextFrame(() => callback(true));
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            if (callback != null) Engine.RunNextFrame(() => callback(true));
        }
    }
}
