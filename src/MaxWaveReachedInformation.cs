using SYMETRO.SaveX.SaveFactory;

/// <summary>
/// The highest wave ever won, kept in the crypted save.
/// </summary>
public static class MaxWaveReachedInformation {
    private const string maxWaveKey = "max_wave_reached";

    public static int MaxReachedWaveNum => CryptedSaveFile.GetInt(maxWaveKey, 0);

    public static void SetMaxReachedWaveNum(int waveNum) {
        if (waveNum > MaxReachedWaveNum) CryptedSaveFile.SetInt(maxWaveKey, waveNum);
    }
}
