using System;

/// <summary>
/// Scrap spawned this round against scrap found so far.
/// </summary>
public interface IScrapLootStats {
    event Action LootInformationUpdated;

    int ScrapAvailableInRound { get; }

    int AlreadyFoundScrap { get; }
}
