/// <summary>
/// The stats of the running game; ResetInstance starts a new one.
/// </summary>
public static class GameSessionStatsFactory {
    private static GameSessionStats instance;

    public static GameSessionStats Instance => instance ?? (instance = new GameSessionStats());

    public static void ResetInstance() {
        instance = new GameSessionStats();
    }
}
