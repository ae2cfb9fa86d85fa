using AppAdvisory.VSRATE;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RateMeTests : EngineTest
{
    /// <summary>A game started anew, played for some seconds and lost; gives how often the rate window opened.</summary>
    static int Session(float seconds)
    {
        EngineHost.Reset();
        Restart();
        SceneManager.LoadScene("Game");
        EngineHost.Run(seconds, 1);
        Object.FindObjectOfType<RAGameManager>().InitialStartGame();
        EngineHost.Frame();
        return RateUsManager.TimesShown;
    }

    // The rate window opens after a lost game from the 4th session and 30 minutes on, again after AskLater's wait, never after StopAsking.
    [Fact]
    public void RateWindowOpensAfterALostGameOnceEnoughTimeAndSessionsWerePlayed()
    {
        EngineHost.RegisterScene("Game", () =>
        {
            new GameObject("Prestige").AddComponent<PrestigeManager>();
            new GameObject("Game").AddComponent<RAGameManager>();
            new GameObject("Rating").AddComponent<RatingPopupManager>();
            new GameObject("TimePlayed").AddComponent<TimePlayedManager>();
        });
        Assert.Equal(new[] { 0, 0, 0, 1 }, new[] { Session(700), Session(700), Session(700), Session(10) });
        Object.FindObjectOfType<RatingPopupManager>().AskLater();
        Assert.Equal(new[] { 0, 0, 0, 0, 1 }, new[] { Session(10), Session(10), Session(10), Session(10), Session(1800) });
        Object.FindObjectOfType<RatingPopupManager>().StopAsking();
        Assert.Equal(0, Session(1800));

        var popup = new GameObject("RatePopup");
        popup.SetActive(false);
        var animator = popup.AddComponent<Animator>();
        Set(popup.AddComponent<RateMePopupAnimation>(), "animator", animator);
        popup.SetActive(true);
        Assert.True(animator.GetBool("open"));
        popup.SetActive(false);
        Assert.False(animator.GetBool("open"));
    }
}
