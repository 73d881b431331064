using UnityEngine;

/// <summary>
/// The game's wrapper over the platform leaderboard, through the engine's Social API.
/// </summary>
public class PlayGamesGameCenterScript
{
    public static void AddScoreToLeaderboard(string leaderboardId, long score)
    {
        Social.ReportScore(score, leaderboardId, success => { });
    }

    public static void ShowLeaderboardsUI()
    {
        Social.ShowLeaderboardUI();
    }
}
