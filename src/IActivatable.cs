/// <summary>
/// A world object that a click activates when it is ready.
/// </summary>
public interface IActivatable
{
    bool IsReady { get; }

    string Identifier { get; }

    void NotEnoughResources();

    void Activate();
}
