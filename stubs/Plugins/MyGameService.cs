// Stand-in for the game-service plug-in (leaderboards, achievements): kept in memory and logged, no sign-in.
using System.Collections.Generic;
using UnityEngine;

public class MyGameService
{
    public static MyGameService instance = new MyGameService();
    public Dictionary<string, int> Scores = new Dictionary<string, int>();
    public HashSet<string> Achievements = new HashSet<string>();

    public void Init()
    {
        Debug.Log("[MyGameService] init");
    }

    public void ReportScoreToLeaderboard(string board, int score)
    {
        Scores[board] = score;
        Debug.Log("[MyGameService] score " + board + " = " + score);
    }

    public void CheckAndUnlockAchievement(string id)
    {
        Achievements.Add(id);
        Debug.Log("[MyGameService] achievement " + id);
    }
}
