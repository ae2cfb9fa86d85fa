/*
 * When enabled, selects the first active child toggle. When disabled, clears every child toggle,
 * including inactive ones, so the group reopens in a known state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SelectFirstAvailableToggleOnEnable : MonoBehaviour
{
    private Toggle[] toggles;

    private void OnEnable()
    {
        // Only active toggles are collected here.
        toggles = GetComponentsInChildren<Toggle>();
        selectFirst();
    }

    private void selectFirst()
    {
        var firstAvailable = toggles.FirstOrDefault();
        if (firstAvailable == null)
        {
            return;
        }
        // The toggle is turned on only if it is really active in the hierarchy.
        firstAvailable.isOn = firstAvailable.gameObject.activeInHierarchy;
    }

    private void OnDisable()
    {
        // Inactive toggles are included so that none stays selected.
        toggles = GetComponentsInChildren<Toggle>(true);
        if (toggles == null)
        {
            return;
        }
        foreach (var toggle in toggles)
        {
            toggle.isOn = false;
        }
    }
}
