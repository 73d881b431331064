// Stand-in for Unity's Social API over the platform's leaderboard service (a sign-in service):
// it keeps the reported scores, the best per board, and prints the boards when shown.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Social
    {
        public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!Scores.TryGetValue(board, out long best) || score > best) Scores[board] = score;
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Engine.Log("[leaderboard]" + (Scores.Count == 0 ? " no scores" : ""));
            foreach (var kv in Scores.OrderBy(kv => kv.Key)) Engine.Log("  " + kv.Key + ": " + kv.Value);
        }
    }
}
