/// <summary>
/// Something in the world a character can go for.
/// </summary>
public interface ICharacterTarget {
}
