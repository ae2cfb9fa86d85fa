/// <summary>
/// An item a character can carry; Equip puts it into the character's matching slot.
/// </summary>
public interface IEquipable {
    void Equip(CharacterBehaviour character);
}
