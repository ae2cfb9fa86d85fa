/// <summary>
/// An amount of one currency that can be added to and reports its changes.
/// </summary>
public interface IBalance {
}
