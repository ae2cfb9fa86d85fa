/// <summary>
/// Whatever hurt something: a character, a zombie, a nuke or an airstrike.
/// </summary>
public interface IDamageDealer {
}
