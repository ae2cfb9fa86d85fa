using SYMETRO.SaveX.SaveFactory;

/// <summary>
/// Run at the end of every wave, won or lost.
/// </summary>
public class WaveEndCleanup {
    /// <summary>
    /// Writes the save, so balances, tokens and levels earned in the wave survive a crash or quit.
    /// </summary>
    public void SecureLiveGame() {
        SaveFile.Save();
    }
}
