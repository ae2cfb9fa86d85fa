/*
 * Decides whether to show the rate-us window after a lost game. Start loads a saved opt-out flag
 * and subscribes ShowRating to the game manager's GameLost event. ShowRating then shows the window
 * only if the flag is not 1 and the time-played singleton reports that it is ready.
 */
using UnityEngine;
using ZENRIVAN.Games.RA.Game;

public class RatingPopupManager : MonoBehaviour
{
    private int hasShownPopup;
    private RAGameManager gameManager;

    /// <summary>
    /// Inspector button that opens the window directly, skipping both checks in ShowRating.
    /// </summary>
    [Sirenix.OdinInspector.Button()]
    private void ForcePopup()
    {
        AppAdvisory.VSRATE.RateUsManager.ShowRateUsWindows();
    }

    void Start()
    {
        if (PlayerPrefs.HasKey("hasShownPopupp"))
        {
            hasShownPopup = PlayerPrefs.GetInt("hasShownPopupp");
        }

        gameManager = FindObjectOfType<RAGameManager>();
        gameManager.GameLost += ShowRating;
    }

    public void ShowRating()
    {
        if (hasShownPopup == 1)
        {
            return;
        }

        if (!GameObjectSingleton<TimePlayedManager>.Instance.IsReadyToShowRateMePopup)
        {
            return;
        }

        AppAdvisory.VSRATE.RateUsManager.ShowRateUsWindows();
    }

    /// <summary>
    /// Saving 1 makes ShowRating return early in this session and, through the Start load, in later
    /// ones.
    /// </summary>
    public void StopAsking()
    {
        hasShownPopup = 1;
        PlayerPrefs.SetInt("hasShownPopupp", hasShownPopup);
    }

    public void AskLater()
    {
        GameObjectSingleton<TimePlayedManager>.Instance.Reset();
    }
}
