using UnityEngine;

/// <summary>
/// Uses the active usable at each world click, when its validator accepts the spot and its token type
/// holds enough tokens.
/// </summary>
public class UsableManager : MonoBehaviour
{
    private WorldMouseClicker mouseClicker;

    private EventBasedUsable activeUsable;

    private void Start()
    {
        mouseClicker = FindObjectOfType<WorldMouseClicker>();
    }

    public void ActivateUsable(Usable usable)
    {
        activeUsable = usable as EventBasedUsable;
    }

    public void DeactivateUsable(Usable usable)
    {
        // A toggle switched off after another was switched on must not clear the new one.
        if (activeUsable == usable)
        {
            activeUsable = null;
        }
    }

    private void Update()
    {
        if (activeUsable == null || !mouseClicker.TryGetWorldPosition(out var pos))
            return;

        if (activeUsable.TokenType.AvailableTokens < activeUsable.RequiredAmountOfTokens)
            return;

        if (!activeUsable.ValidPosition(pos))
            return;

        activeUsable.Use(pos);
    }
}
