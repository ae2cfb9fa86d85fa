/// <summary>
/// What activating or buying something costs.
/// </summary>
public interface ICost
{
    GameBalance.GameEconomyAmount Cost { get; }
}
