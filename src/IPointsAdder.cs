/// <summary>
/// Accepts points; session stats add them, prestige adders scale them first.
/// </summary>
public interface IPointsAdder {
    void AddPoints(long points);
}
