using UnityEngine;

/// <summary>
/// A dropped crate holding one item until a character picks it up.
/// </summary>
public class ItemContainer : AbstractItemContainer {
    private IEquipable item;

    public override IEquipable ContainedItem {
        get { return this.item; }
    }

    public void SetupItemContainer(IEquipable containedItem) {
        this.item = containedItem;
    }

    /// <summary>
    /// Hands the item over once: the container is empty afterwards and leaves the scene.
    /// </summary>
    public override IEquipable PickUpItem() {
        var pickedUpItem = this.item;
        this.item = null;
        Destroy(this.gameObject);
        return pickedUpItem;
    }
}
