/// <summary>
/// Creates one shared UserLevel on first access, which loads the saved level.
/// </summary>
public static class UserLevelFactory {
    private static UserLevel instance;

    public static UserLevel Instance => instance ?? (instance = new UserLevel());
}
