using UnityEngine;

/// <summary>
/// Reports scores to the platform leaderboards: board 0 holds the endless goals, board 1 the best time.
/// </summary>
public class GameCentreManager : MonoBehaviour
{
    public string[] LeaderboardIds = { "endless_best_goals", "quick_match_best_time" };

    public void ShowLeaderBoardUI()
    {
        Social.ShowLeaderboardUI();
    }

    public void ReportLeaderBoardScore(int board, int score)
    {
        Social.ReportScore(score, LeaderboardIds[board], success => Debug.Log("Leaderboard report " + (success ? "sent" : "failed")));
    }
}
