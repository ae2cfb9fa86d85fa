using UnityEngine;

/// <summary>
/// Generates toggles for the usables listed here, in their order.
/// </summary>
public class UsableToggleGenerator : AbstractUsableToggleGenerator
{
    [SerializeField]
    private Usable[] listedUsables;

    protected override Usable[] findUsables()
    {
        return listedUsables;
    }
}
