/// <summary>
/// The settings of the running game; ResetInstance starts a new one with no survivors.
/// </summary>
public static class GameSettingsFactory {
    private static GameSettings instance;

    public static GameSettings Instance => instance ?? (instance = new GameSettings());

    public static void ResetInstance() {
        instance = new GameSettings();
    }
}
