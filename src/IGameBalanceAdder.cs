/// <summary>
/// Adds scrap and parts and returns what was actually added.
/// </summary>
public interface IGameBalanceAdder {
}
