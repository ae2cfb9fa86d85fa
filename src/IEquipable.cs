using UnityEngine;

/// <summary>
/// An item a character can carry; Equip puts it into the character's matching slot.
/// </summary>
public interface IEquipable {
    Sprite Icon { get; }
    void Equip(CharacterBehaviour character);
}
