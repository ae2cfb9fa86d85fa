/*
 * The game-over screen. It subscribes to the game manager's GameLost event in Awake and starts
 * closed. When the game is lost, it fills its text fields from the session stats (scrap, kills,
 * points, parts, wave and highscore) and then opens through the animator's "open" bool. The
 * new-game button may show an interstitial ad, then reloads the "Game" scene behind the loading
 * screen.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SYMETRO.Ads;

public sealed class RAGameOverScreen : MonoBehaviour
{
    private Animator animator;
    [SerializeField]
    private Text killText;
    [SerializeField]
    private Button newGameButton;
    [SerializeField]
    private Text partsEarnedText;
    [SerializeField]
    private Text pointsText;
    [SerializeField]
    private Text scrapOwnText;
    [SerializeField]
    private Text waveReachedText;
    [SerializeField]
    private Text highscoreText;
    [SerializeField]
    private GameObject newHighscoreBadge;

    /// <summary>
    /// The animator parameter name is hashed once, so later SetBool calls avoid a string lookup.
    /// </summary>
    private readonly int openAnimatorId = Animator.StringToHash("open");

    private void Awake()
    {
        RAGameManager.FindInstance().GameLost += GameLost;
        newGameButton.onClick.AddListener(newGameClicked);
            
        animator = GetComponent<Animator>();
        // The screen starts closed, so it only appears once GameLost sets the bool to true.
        animator.SetBool(openAnimatorId, false);
    }

    private void newGameClicked()
    {
        // The ad controller is optional. Without one in the scene, the button goes straight to the
        // reload.
        var interstialController = FindObjectOfType<ManagedInterstitialAdController>();
        if (interstialController != null)
        {
            interstialController.ShowInterestial();
        }
            
        BackToBase();
    }

    public void BackToBase()
    {
        // The coroutine is started by this behaviour only when the transition manager runs the
        // action, after the loading screen is up.
        void action() => StartCoroutine(routine());
        GameObjectSingleton<TransitionManager>.Instance.ActionBehindLoadingScreen(action);
    }

    private IEnumerator routine()
    {
        // A short wait before loading.
        yield return new WaitForSeconds(0.2f);
        // Reloading the scene by name starts a fresh game session.
        SceneManager.LoadScene("Game");
    }

    private void GameLost()
    {
        setupUiElements();
        animator.SetBool(openAnimatorId, true);
    }

    private void setupUiElements()
    {
        updateScrapOwnText();
        updatedKills();
        updatePoints();
        updatePartsEarnedText();
        updateWaveReached();
        updateHighscore();
    }

    private void updateHighscore()
    {
        var currentHighscore = GameHighscore.LoadHighscore();
        highscoreText.text = currentHighscore.ToString();
            
        // The badge is hidden first, so it stays hidden unless the check below passes.
        newHighscoreBadge.SetActive(false);
        // Equal scores count as a new highscore. For example, with a stored 500 and 500 points the
        // badge shows, and with 499 it stays hidden.
        if (GameSessionStatsFactory.Instance.Points < currentHighscore)
        {
            return;
        }

        newHighscoreBadge.SetActive(true);
        // The badge grows from zero to full size over one second with a back ease, which briefly
        // overshoots.
        newHighscoreBadge.transform.localScale = Vector3.zero;
        newHighscoreBadge.transform.DOScale(Vector3.one, 1f).SetEase(Ease.InOutBack);
    }

    private void updatePoints()
    {
        var points = GameSessionStatsFactory.Instance.Points;
        // The localized text is a format string. Its placeholder is filled with the formatted
        // point count.
        var lootText = Loca.Get("you_scored_x_points");
        var completeString = string.Format(lootText, NumberToString.Format(points));
        pointsText.text = completeString;
    }

    private void updatedKills()
    {
        var kills = GameSessionStatsFactory.Instance.Kills;
        var completeString = NumberToString.Format(kills);
        killText.text = completeString;
    }

    private void updateScrapOwnText()
    {
        var lootedScrap = GameSessionStatsFactory.Instance.LootedScrap;
        // Scrap and parts use the shortened number format, while kills and points use the plain
        // one.
        var completeString = NumberToString.FormatAndShorten(lootedScrap);
        scrapOwnText.text = completeString;
    }

    private void updatePartsEarnedText()
    {
        var lootedParts = GameSessionStatsFactory.Instance.LootedParts;
        var completeString = NumberToString.FormatAndShorten(lootedParts);
        partsEarnedText.text = completeString;
    }

    private void updateWaveReached()
    {
        // The wave number is read from the game manager at the moment the screen opens.
        var waveNumber = RAGameManager.FindInstance().WaveInfo.WaveNumber;
        var waveTitle = Loca.Get("survived_wave_x");
        var completeString = string.Format(waveTitle, waveNumber);
        waveReachedText.text = completeString;
    }
}
