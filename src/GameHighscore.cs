using UnityEngine;
using SYMETRO.SaveX;

public class GameHighscore
{
	public static void SaveHighscore()
	{
		// Keeps the stored value when this session's points are lower than the saved highscore.
		if (GameSessionStatsFactory.Instance.Points > LoadHighscore())
			SaveFactory.CryptedSaveFile.SetLong("highscore", GameSessionStatsFactory.Instance.Points);
		SaveFactory.SaveFile.Save();
	}

	public static long LoadHighscore()
	{
		return SaveFactory.CryptedSaveFile.GetLong("highscore", 0);
	}
}
