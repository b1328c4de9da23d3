/*
 * Thin static wrapper over Unity's Social API: Init authenticates the local user, and each Submit
 * method reports a value to one of three leaderboard ids.
 */
using UnityEngine;

public class LB
{
    const string LEADERBOARD_SCORE = "leaderboard_score";
    const string LEADERBOARD_ATTEMPTS = "leaderboard_attempts";
    const string LEADERBOARD_LEVEL = "leaderboard_level";

    // Use this for initialization
    public static void Init()
    {
        // The sign-in result is discarded, so later reports run whether or not sign-in worked;
        // report callbacks likewise ignore success.
        Social.localUser.Authenticate(success => { });
    }

    public static void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    public static void UpdateAcievements()
    {
    }

    public static void SubmitScore(long score)
    {
        Social.ReportScore(score, LEADERBOARD_SCORE, success => { });
    }

    public static void SubmitAttempts(long score)
    {
        Social.ReportScore(score, LEADERBOARD_ATTEMPTS, success => { });
    }

    public static void SubmitLevel( long score)
    {
        Social.ReportScore(score, LEADERBOARD_LEVEL, success => { });
    }
}
