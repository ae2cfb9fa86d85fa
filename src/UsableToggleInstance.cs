/// <summary>
/// Toggle for one usable; hidden while an upgrade lock on the usable keeps it locked.
/// </summary>
public class UsableToggleInstance : AbstractToggleInstanceForUsable
{
    private UpgradeLockForUsable upgradeLock;

    protected override void specificSetup(Usable usable)
    {
        upgradeLock = usable.GetComponent<UpgradeLockForUsable>();
        if (upgradeLock == null)
            return;

        upgradeLock.UnlockingStatusChanged += showIfUnlocked;
        showIfUnlocked(upgradeLock.IsUnlocked);
    }

    private void showIfUnlocked(bool unlocked)
    {
        gameObject.SetActive(unlocked);
    }

    private void OnDestroy()
    {
        if (upgradeLock != null)
        {
            upgradeLock.UnlockingStatusChanged -= showIfUnlocked;
        }
    }
}
