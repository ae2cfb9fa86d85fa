/*
 * Counts valid play sessions and seconds played, keeps both in PlayerPrefs, and reports whether
 * the rate-me thresholds are met. Start loads the saved counters, then FindGameManager polls once
 * a second for a RAGameManager. Once found, it counts the session, hooks the win and loss events
 * to saving, and hands off to TrackGameTime. That adds one second per tick until the manager is
 * gone, then polling starts again.
 */
using System.Collections;
using UnityEngine;

public class TimePlayedManager : GameObjectSingleton<TimePlayedManager>
{
    [SerializeField]
    private int ValidSessionsPlayed = 0;

    [SerializeField]
    private int TotalTimePlayed = 0;
    private RAGameManager gameManager;
    private Coroutine validationRoutine;
    /// <summary>
    /// 30 * 60 = 1800 seconds, half an hour of accumulated play.
    /// </summary>
    private readonly int secondsOfPlaytimeNeeded = 30 * 60;
    private readonly int gameplaySessionsNeeded = 3;
    public bool isCurrentSessionValid { get; set; }

    public bool IsReadyToShowRateMePopup
    {
        // Sessions must strictly exceed the needed count, so with 3 needed the fourth valid
        // session is the first that passes.
        get { return TotalTimePlayed >= secondsOfPlaytimeNeeded && ValidSessionsPlayed > gameplaySessionsNeeded; }
    }

    public void Reset()
    {
        ValidSessionsPlayed = 0;
        TotalTimePlayed = 0;
        PlayerPrefs.SetInt("ValidSessionsPlayed", ValidSessionsPlayed);
        PlayerPrefs.SetInt("TotalTimePlayed", TotalTimePlayed);
    }

    private void Start()
    {
        if (PlayerPrefs.HasKey("ValidSessionsPlayed"))
        {
            ValidSessionsPlayed = PlayerPrefs.GetInt("ValidSessionsPlayed");
        }
        if (PlayerPrefs.HasKey("TotalTimePlayed"))
        {
            TotalTimePlayed = PlayerPrefs.GetInt("TotalTimePlayed");
        }
        StartCoroutine(FindGameManager());
    }

    private IEnumerator FindGameManager()
    {
        var delay = new WaitForSeconds(1);

        while (gameManager == null)
        {
            gameManager = FindObjectOfType<RAGameManager>();
            yield return delay;
        }

        // The flag stays true after the first validation, so a manager found again later doesn't
        // count another session.
        if (!isCurrentSessionValid)
        {
            ValidateCurrentSession();
        }

        gameManager.WaveWon += SaveTime;
        gameManager.GameLost += SaveTime;
        StartCoroutine(TrackGameTime());
    }

    private void ValidateCurrentSession()
    {
        isCurrentSessionValid = true;
        ValidSessionsPlayed++;
        PlayerPrefs.SetInt("ValidSessionsPlayed", ValidSessionsPlayed);
    }

    private IEnumerator TrackGameTime()
    {
        var delay = new WaitForSeconds(1);

        while (gameManager != null)
        {
            yield return delay;
            // This total reaches PlayerPrefs only when SaveTime runs on a won wave or lost game,
            // or through Reset.
            TotalTimePlayed++;
        }

        // Polling resumes so a new manager instance gets the event hooks and counting restarts.
        StartCoroutine(FindGameManager());
    }

    private void SaveTime()
    {
        SaveTime(0);
    }

    private void SaveTime(int i)
    {
        PlayerPrefs.SetInt("TotalTimePlayed", TotalTimePlayed);
    }
}
