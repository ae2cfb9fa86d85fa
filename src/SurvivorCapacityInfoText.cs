/*
 * Shows the survivor count as active over maximum, for example "3 / 5". It refreshes when the
 * survivor manager reports a change and whenever the object is re-enabled. The subscription is
 * removed on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class SurvivorCapacityInfoText : MonoBehaviour
{
    [SerializeField]
    private Text text;

    private SurvivorManager survivorManager;

    private void Start()
    {
        survivorManager = (SurvivorManager) FindObjectOfType(typeof(SurvivorManager));
        survivorManager.NumbersChanged += OnNumbersChanged;

        updateText();
    }

    private void OnDestroy()
    {
        if (survivorManager != null)
        {
            survivorManager.NumbersChanged -= OnNumbersChanged;
        }
    }

    private void OnNumbersChanged()
    {
        updateText();
    }

    private void OnEnable()
    {
        // On the first enable, OnEnable runs before Start, so the manager is still null. The check
        // skips that case.
        if (survivorManager != null)
        {
            updateText();
        }
    }

    private void updateText()
    {
        text.text = survivorManager.NumberOfActiveSurvivors + " / " + survivorManager.MaxNumberOfSurvivors;
    }
}
