/*
 * Shows the scrap and parts cost from a cost provider. It refreshes at once on enable and then
 * every half second.
 */
using System.Collections;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class TokenCostText : SerializedMonoBehaviour
{
    /// <summary>
    /// The field is an interface type. Odin's SerializedMonoBehaviour lets it be assigned in the
    /// inspector.
    /// </summary>
    [SerializeField]
    private ICost costProvider;

    [SerializeField]
    private Text partText;

    [SerializeField]
    private Text scrapText;

    private void OnEnable()
    {
        StartCoroutine(updateRoutine());
    }

    private void updateValues()
    {
        scrapText.text = costProvider.Cost.Scrap.ToString();
        partText.text = costProvider.Cost.Parts.ToString();
    }

    private IEnumerator updateRoutine()
    {
        updateValues();
        // The loop never ends by itself. Deactivating the GameObject stops the coroutine, and
        // OnEnable starts a fresh one.
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            updateValues();
        }
    }
}
