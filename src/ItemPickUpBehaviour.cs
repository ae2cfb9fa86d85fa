using UnityEngine;

/// <summary>
/// Walks to the nearest item container that still holds an item and equips the item on arrival.
/// </summary>
public class ItemPickUpBehaviour : AbstractTargetHandler<AbstractItemContainer> {
    protected override float GetPriorityImpl(AbstractItemContainer target) {
        // Above looting (1 to 2), below fighting (3 to 4).
        return 2f + nearnessScore(target);
    }

    protected override void HandleImpl(AbstractItemContainer target) {
        var distance = Vector2.Distance(target.Position, CharacterResponsibleFor.Position);
        CharacterResponsibleFor.MoveTowards(target.Position);

        // Reached inside 0.2 units, as with loot.
        if (distance >= 0.2f) return;

        target.PickUpItem().Equip(CharacterResponsibleFor);
    }

    protected override bool IsValidTargetImpl(AbstractItemContainer target) {
        // An emptied container is still in the scene until the end of the frame.
        return target.ContainedItem != null;
    }
}
