/*
 * Runs the wave loop. StartWave starts the wave timer and raises WaveStarted. Update then polls
 * every frame while a wave runs: it calls GameOver when the evaluator reports a loss, and WinWave
 * once the round length has passed. Both endings stop the wave and send analytics progression. A
 * win records the max wave and shows the next-wave panel. A loss saves the highscore, raises
 * GameLost and resets session data.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

public sealed class RAGameManager : MonoBehaviour
{
	private GameOverEvaluator goEvaluator;
	[SerializeField]
	private float roundLengthInSeconds = 90;
	private float waveStartTime;
	private readonly WaveEndCleanup _waveEndCleanup = new WaveEndCleanup();
	[SerializeField]
	private TimedPanel nextWavePanel;

	public WaveInfo WaveInfo { get; set; }

	/// <summary>
	/// E.g. with the default 90-second round and 30 seconds passed, 60 seconds remain; Update wins
	/// the wave at zero or below.
	/// </summary>
	public float RemainingSeconds => RoundLengthInSeconds - PassedTime;

	public float PassedTime => WaveInfo.PassedTime;

	public float RoundLengthInSeconds => roundLengthInSeconds;

	public static RAGameManager FindInstance()
	{
		return FindObjectOfType<RAGameManager>();
	}

	public event Action<int> WaveStarted;

	public event Action<int> WaveWon;

	public event Action GameLost;

	private void Awake()
	{
		WaveInfo = new WaveInfo();
		// The reset runs before the evaluator reads GameSettingsFactory.Instance, so the evaluator
		// gets the settings instance obtained after the reset.
		cleanupData();

		goEvaluator = new GameOverEvaluator();
		goEvaluator.SetCurrentGame(GameSettingsFactory.Instance);


		prestigeLevel = PrestigeManager.FindInstance();
	}

	private IPrestigeLevel prestigeLevel;

	public void InitialStartGame()
	{
		StartNextWave();
	}

	[Button(ButtonSizes.Small)]
	public void DebugIncreaseWaveNumber()
	{
		WaveInfo.WaveNumber++;
	}

	public void StartWave(int waveNum)
	{
		WaveInfo.WaveNumber = waveNum;
		WaveInfo.Start();

		GameAnalyticsHelper.Progression(GameAnalyticsSDK.GAProgressionStatus.Start,$"prestige_{prestigeLevel.CurrentPrestigeLevel}", $"wave_{WaveInfo.WaveNumber}");

		if (WaveStarted != null) WaveStarted(waveNum);
	}

	private void WinWave()
	{

		_waveEndCleanup.SecureLiveGame();
		WaveInfo.Stop();
		GameAnalyticsHelper.Progression(GameAnalyticsSDK.GAProgressionStatus.Complete, $"prestige_{prestigeLevel.CurrentPrestigeLevel}", $"wave_{WaveInfo.WaveNumber}");

		MaxWaveReachedInformation.SetMaxReachedWaveNum(WaveInfo.WaveNumber);
		if (WaveWon != null) WaveWon(WaveInfo.WaveNumber);
		nextWavePanel.Show();
	}

	public void GameOver()
	{
		_waveEndCleanup.SecureLiveGame();
		WaveInfo.Stop();

		GameHighscore.SaveHighscore();

		GameAnalyticsHelper.Progression(GameAnalyticsSDK.GAProgressionStatus.Fail, $"prestige_{prestigeLevel.CurrentPrestigeLevel}", $"wave_{WaveInfo.WaveNumber}");


		if (GameLost != null) GameLost();
		// Data is reset only after GameLost handlers run, so they can still read the lost
		// session's stats.
		cleanupData();
	}

	private void cleanupData()
	{
		GameSessionStatsFactory.ResetInstance();
		GameSettingsFactory.ResetInstance();
		GameBalance.Instance.ScrapBalance.Reset();
	}

	public void StartNextWave()
	{
		StartWave(WaveInfo.WaveNumber + 1);
	}

	void Update()
	{
		if (WaveInfo.IsWaveRunning)
		{
			// Loss is checked before time, so a frame that meets both conditions ends in GameOver.
			if (goEvaluator.IsGameLost)
			{
				GameOver();
				return;
			}

			if (RemainingSeconds <= 0)
			{
				WinWave();
				return;
			}
		}
	}
}
