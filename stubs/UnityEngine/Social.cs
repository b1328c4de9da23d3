/*
 * Stand-in for Unity's social API (UnityEngine.Social) and the platform's sign-in and leaderboard
 * service behind it, which cannot run here: the local user signs in when asked, each board keeps
 * the best value reported by the signed-in user, and the leaderboard UI prints the boards.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class LocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }

    public static class Social
    {
        public static LocalUser localUser { get; private set; } = new LocalUser();
        static Dictionary<string, long> boards = new Dictionary<string, long>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!localUser.authenticated)
            {
                callback(false);
                return;
            }
            long best;
            if (!boards.TryGetValue(board, out best) || score > best)
            {
                boards[board] = score;
            }
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("[Leaderboard]");
            foreach (KeyValuePair<string, long> pair in boards)
            {
                Console.WriteLine("  " + pair.Key + ": " + pair.Value);
            }
        }

        internal static void Reset()
        {
            localUser = new LocalUser();
            boards.Clear();
        }
    }
}
