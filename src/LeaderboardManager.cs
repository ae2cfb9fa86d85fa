/*
 * Reports the session's points to a social leaderboard whenever the game manager found in the
 * scene raises GameLost.
 */
using UnityEngine;
using UnityEngine.UI;
using SYMETRO.Social;

public class LeaderboardManager : MonoBehaviour
{
    // VARIBALES
    private RAGameManager gameManager;

    // UNITY METHODS
    private void Start()
    {
        // The lookup runs once in Start; if no RAGameManager is present, no score is ever
        // reported.
        gameManager = FindObjectOfType<RAGameManager>();
        
        if (gameManager != null)
            gameManager.GameLost += OnGameOver;
    }

    private void OnDestroy()
    {
        if (gameManager != null)
            gameManager.GameLost -= OnGameOver;
    }

    private void OnGameOver()
    {
        long score = GameSessionStatsFactory.Instance.Points;

        SocialAccess.Instance.ReportScore(score, "games.zaltavik.deadlydays.lead", null);
    }
        
}
