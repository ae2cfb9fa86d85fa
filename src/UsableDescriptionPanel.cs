using UnityEngine;

/// <summary>
/// Marks the panel describing usables; the toggles look it up.
/// </summary>
public class UsableDescriptionPanel : MonoBehaviour
{
}
