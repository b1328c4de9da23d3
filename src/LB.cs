using UnityEngine;

public class LB
{
    // Use this for initialization
    public static void Init()
    {
    }

    public static void ShowLeaderboard()
    {
    }

    public static void UpdateAcievements()
    {
    }

    public static void SubmitScore(long score)
    {
    }

    public static void SubmitAttempts(long score)
    {
    }

    public static void SubmitLevel( long score)
    {
    }
}
