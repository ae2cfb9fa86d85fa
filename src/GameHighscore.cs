using UnityEngine;
using SYMETRO.SaveX;

public class GameHighscore
{
	public static void SaveHighscore()
	{
		// Overwrites the stored value with this session's points even when it is lower than the
		// saved highscore.
		SaveFactory.CryptedSaveFile.SetLong("highscore", GameSessionStatsFactory.Instance.Points);
		SaveFactory.SaveFile.Save();
	}

	public static long LoadHighscore()
	{
		return SaveFactory.CryptedSaveFile.GetLong("highscore", 0);
	}
}
