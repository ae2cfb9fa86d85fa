/// <summary>
/// Figures of the running game, shown on the game-over screen.
/// </summary>
public class GameSessionStats : IPointsAdder {
    public long Points { get; private set; }
    public int Kills { get; private set; }
    public long LootedScrap { get; private set; }
    public long LootedParts { get; private set; }

    public void AddPoints(long points) {
        Points += points;
    }

    public void AddKill() {
        Kills++;
    }

    public void AddLootedScrap(long amount) {
        LootedScrap += amount;
    }

    public void AddLootedParts(long amount) {
        LootedParts += amount;
    }
}
