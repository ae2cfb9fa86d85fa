/*
 * Base for scene objects that a character can target, giving their world position and an equipable
 * item that can be picked up.
 */
using UnityEngine;

public abstract class AbstractItemContainer : MonoBehaviour, ICharacterTarget {
    public Vector3 Position { get {
            return transform.position;
        } }

    public abstract IEquipable ContainedItem { get; }
    public abstract IEquipable PickUpItem();
}
