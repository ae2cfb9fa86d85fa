/*
 * Holds the inspector list of upgradables and shows one of them in the upgrade panel after a
 * half-second delay.
 */
using System.Collections;
using UnityEngine;

public sealed class UpgradeGUI : MonoBehaviour
{
    [SerializeField]
    private Upgradable[] upgradables;

    [SerializeField]
    private UpgradePanel upgradePanel;

    public Upgradable[] Upgradables => upgradables;

    public void ShowUpgradePanel(int id)
    {
        StartCoroutine(deferShow(id));
    }

    private IEnumerator deferShow(int id)
    {
        yield return new WaitForSeconds(0.5f);
        // The id is an index into the serialized array, in inspector order. An id outside it
        // throws when the delay ends.
        upgradePanel.ShowUpgradable(Upgradables[id]);
    }
}
