/*
 * Builds one category toggle per upgradable from UpgradeGUI, in the same order as its array.
 * Turning a toggle on asks UpgradeGUI to show the upgradable at that index and plays the page-turn
 * animation. Turning it off only resets its pressed animation. Afterwards the enclosing scroll
 * view, if any, jumps to its top-left.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeToggleManager : MonoBehaviour
{
    private readonly List<Toggle> toggles = new List<Toggle>();

    [SerializeField]
    private Animator pageAnimator;

    [SerializeField]
    private Transform target;

    [SerializeField]
    private GameObject togglePrefab;

    private UpgradeGUI upgradeGUI;

    private void buildToggles()
    {
        clearToggles();
        foreach (var upgradable in upgradeGUI.Upgradables)
        {
            var instance = Instantiate(togglePrefab, target);
            var categoryButton = instance.GetComponent<UpgradeCategoryButton>();
            categoryButton.Setup(upgradable);
            // The toggle is taken from the instance or its children. The list order matches the
            // Upgradables order, which the indices below rely on.
            toggles.Add(instance.GetComponentInChildren<Toggle>());
        }
    }

    private void clearToggles()
    {
        foreach (Transform child in target)
        {
            // Destroy is deferred to the end of the frame.
            Destroy(child.gameObject);
        }
    }

    public void Start()
    {
        upgradeGUI = (UpgradeGUI) FindObjectOfType(typeof(UpgradeGUI));

        buildToggles();

        var upgradeNumber = 0;
        foreach (var toggle in toggles)
        {
            var animator = toggle.GetComponent<Animator>();
            // A per-iteration copy is needed because the closure would otherwise see the shared
            // counter's final value. With three toggles, every toggle would then show index 3.
            var thisUpgradeNumber = upgradeNumber;
            toggle.onValueChanged.AddListener(delegate (bool value)
                                              {
                                                  // The pressed state follows the toggle both on and
                                                  // off, but only selecting a toggle opens a panel.
                                                  animator.SetBool("PressedBOOL", value);
                                                  if (value)
                                                  {
                                                      upgradeGUI.ShowUpgradePanel(thisUpgradeNumber);
                                                      pageAnimator.SetTrigger("NextPage");
                                                  }
                                              });
            upgradeNumber++;
        }

        var sr = GetComponentInParent<ScrollRect>();
        if (sr != null)
        {
            // A normalized position of (0, 1) is the left edge at the top, so the list opens
            // scrolled to its first entries.
            sr.normalizedPosition = new Vector2(0, 1);
        }
    }
}
