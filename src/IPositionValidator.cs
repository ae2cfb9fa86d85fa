using UnityEngine;

/// <summary>
/// Says whether a usable may be used at a world position.
/// </summary>
public interface IPositionValidator
{
    bool ValidPosition(Vector3 pos);
}
