/// <summary>
/// Scrap spawned this round against scrap found so far.
/// </summary>
public interface IScrapLootStats {
}
