namespace ZENRIVAN.Games.RA.Game.CrateSystem {
    /// <summary>
    /// A kind of crate: what it holds, how long it takes to unlock, and how it looks. UniqueId is
    /// what the save keeps, so a resolver must turn it back into the type.
    /// </summary>
    public interface ILootCrateType {
        RewardBundle DrawBundle(string additionalPayload);
        long OpenDurationInSeconds { get; }
        string UniqueId { get; }
        LootCrateStyleDefinition StyleDefinition { get; }
    }
}
