using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Usable that, used at a spot, spends its tokens and raises onUse with that spot; the scene hooks
/// the ability to it (e.g. SurvivorHealer.HealAtPosition).
/// </summary>
public class EventBasedUsable : Usable
{
    /// <summary>
    /// Optional; without one every spot is valid.
    /// </summary>
    [SerializeField]
    private IPositionValidator positionValidator;

    [SerializeField]
    private UnityEvent<Vector3> onUse = new UnityEvent<Vector3>();

    public bool ValidPosition(Vector3 pos)
    {
        return positionValidator == null || positionValidator.ValidPosition(pos);
    }

    public void Use(Vector3 pos)
    {
        NotifyUse();
        onUse.Invoke(pos);
    }
}
