using UnityEngine;

/// <summary>
/// Asset data for one utility type, such as the medkit.
/// </summary>
[CreateAssetMenu(fileName = "Utility", menuName = "Equipment/Utility", order = 2)]
public class UtilityItem : ScriptableObject {

    [SerializeField] private int healAmount;

    public int HealAmount {
        get { return this.healAmount; }
    }
}
