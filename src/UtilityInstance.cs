/// <summary>
/// A carried utility; it waits in the utility slot until the character uses it.
/// </summary>
public class UtilityInstance : IEquipable {
    public UtilityInstance(UtilityItem utilityType) {
        this.UtilityType = utilityType;
    }

    public UtilityItem UtilityType { get; private set; }

    public void Equip(CharacterBehaviour character) {
        character.Character.Stats.UtilitySlot = this;
    }

    /// <summary>
    /// Heals by the item's amount (the stats clamp it to max health) and empties the slot.
    /// </summary>
    public void Use(CharacterBehaviour character) {
        character.Character.Stats.CurrentHealth += this.UtilityType.HealAmount;
        character.Character.Stats.UtilitySlot = null;
    }
}
