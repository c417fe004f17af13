// Stand-in for the Unity engine's Social API and the sign-in and leaderboard service behind it: it keeps the best
// score reported to each board.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        internal static readonly Dictionary<string, long> Boards = new Dictionary<string, long>();

        public static LocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!Boards.TryGetValue(board, out long best) || score > best)
            {
                Boards[board] = score;
            }
            Debug.Log("leaderboard " + board + ": reported " + score);
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("leaderboard shown");
            foreach (var board in Boards)
            {
                Debug.Log("leaderboard " + board.Key + ": best " + board.Value);
            }
        }
    }
}
