/*
 * Shows the scrap and parts cost of the parent EventBasedActivatable and drives its "visible"
 * popup animation. Start hooks wave-start, ready-to-activate and cooldown-start events, and
 * OnDestroy unhooks them. A ready event shows the popup for three seconds. When that time ends, or
 * when a cooldown starts, the popup is hidden and the activatable's ReadyToActivate flag is
 * cleared.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ActivatableCostDisplay : MonoBehaviour
{
    private EventBasedActivatable activatable;
    private Animator animator;
    private RAGameManager gameManager;
    /// <summary>
    /// Hashed once so each SetBool call skips the string lookup.
    /// </summary>
    private readonly int popupAnimId = Animator.StringToHash("visible");
    [SerializeField] private GameObject partsIcon;

    [SerializeField] private Text partsText;

    [SerializeField] private GameObject scrapIcon;
    [SerializeField] private Text scrapText;

    private void Start()
    {
        animator = GetComponent<Animator>();
        gameManager = FindObjectOfType<RAGameManager>();
        gameManager.WaveStarted += UpdateCost;
        activatable = GetComponentInParent<EventBasedActivatable>();
        activatable.OnReadyToActivate += ShowPopup;
        activatable.OnCoolDownStarted += LockActivatable;
        // Begins hidden and not ready, with the cost shown at once rather than after the first
        // wave.
        LockActivatable(0);
        UpdateCost(0);
    }

    private void OnDestroy()
    {
        if (gameManager != null)
        {
            gameManager.WaveStarted -= UpdateCost;
        }

        // Either reference is still null if Start never ran.
        if (activatable == null)
        {
            return;
        }

        activatable.OnReadyToActivate -= ShowPopup;
        activatable.OnCoolDownStarted -= LockActivatable;
    }

    /// <summary>
    /// The int argument is unused; the cost is re-read on every call. A zero amount hides both its
    /// number and its icon.
    /// </summary>
    public void UpdateCost(int i)
    {
        scrapText.text = NumberToString.FormatAndShorten(activatable.Cost.Scrap);
        partsText.text = NumberToString.FormatAndShorten(activatable.Cost.Parts);
        scrapText.gameObject.SetActive(activatable.Cost.Scrap != 0);
        scrapIcon.SetActive(activatable.Cost.Scrap != 0);
        partsText.gameObject.SetActive(activatable.Cost.Parts != 0);
        partsIcon.SetActive(activatable.Cost.Parts != 0);
    }

    public void ShowPopup()
    {
        // Stopping first restarts the three-second timer if the popup is already showing.
        StopAllCoroutines();
        StartCoroutine(PopupRoutine());
    }

    public void LockActivatable(float f)
    {
        // Cancels a running popup so its delayed lock cannot fire later.
        StopAllCoroutines();
        animator.SetBool(popupAnimId, false);
        activatable.ReadyToActivate = false;
    }

    private IEnumerator PopupRoutine()
    {
        animator.SetBool(popupAnimId, true);
        yield return new WaitForSeconds(3f);
        animator.SetBool(popupAnimId, false);
        LockActivatable(0);
    }
}
