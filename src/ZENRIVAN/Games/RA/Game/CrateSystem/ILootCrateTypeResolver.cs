namespace ZENRIVAN.Games.RA.Game.CrateSystem {
    /// <summary>
    /// Turns a saved crate type id back into its type, for the ids it is responsible for.
    /// </summary>
    public interface ILootCrateTypeResolver {
        bool ResponsibleFor(string id);
        ILootCrateType CrateTypeForId(string id);
    }
}
