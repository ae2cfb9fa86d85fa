/*
 * Reports whether a Usable is unlocked, which holds once the linked Upgradable's CurrentLevel
 * reaches unlockLevel. It raises UnlockingStatusChanged on every upgrade, and once at Start so
 * listeners get the initial state.
 */
using System;
using UnityEngine;

public class UpgradeLockForUsable : MonoBehaviour {

    [SerializeField]
    private int unlockLevel;
    [SerializeField]
    private Upgradable upgradable;

    public event Action<bool> UnlockingStatusChanged;

    public bool IsUnlocked { get {
        return Upgradable.CurrentLevel >= UnlockLevel;
    } }
    public int UnlockLevel { get { return unlockLevel; } }
    public Upgradable Upgradable { get { return upgradable; } }

    private void Start() {
        SetupUpgradable();
    }

    private void OnDestroy() {
        if (upgradable != null) {
            upgradable.WasUpgraded -= UpgradableOnWasUpgraded;
        }
    }

    private void SetupUpgradable() {
        Upgradable.WasUpgraded += UpgradableOnWasUpgraded;
        // Calling the handler by hand sends the current status right away.
        UpgradableOnWasUpgraded(Upgradable.CurrentLevel);
    }

    /// <summary>
    /// This must be called before Start, because Start subscribes to whatever upgradable is set
    /// then.
    /// </summary>
    public void SetUpgradable (Upgradable upgradable, int unlockLevel)
    {
        this.upgradable = upgradable;
        this.unlockLevel = unlockLevel;
    }

    /// <summary>
    /// The level argument is ignored. The status is computed again through IsUnlocked.
    /// </summary>
    private void UpgradableOnWasUpgraded (int i)
    {
        if (UnlockingStatusChanged != null)
            UnlockingStatusChanged(IsUnlocked);
    }
}
