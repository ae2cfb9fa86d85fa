/// <summary>
/// Gives a points adder for the current prestige level: points grow by their base for every level
/// and go to the session's points.
/// </summary>
public static class PrestigePointsMultiplicatorFactory {
    public static IPointsAdder Instance => new PrestigePointsMultiplicator(PrestigeManager.FindInstance().CurrentPrestigeLevel);
}

public class PrestigePointsMultiplicator : IPointsAdder {
    private readonly long factor;

    public PrestigePointsMultiplicator(int prestigeLevel) {
        factor = prestigeLevel + 1;
    }

    public void AddPoints(long points) {
        GameSessionStatsFactory.Instance.AddPoints(points * factor);
    }
}
