/*
 * Shows how many tokens of one category are still available. While enabled it listens for token
 * changes, plays a "spendtoken" trigger when the animator exists, and writes the new count into
 * the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemainingUsesText : MonoBehaviour
{
    [SerializeField]
    private PersistentSingleUsableTokens category;

    private bool registeredEvent;

    [SerializeField]
    private Text usesText;

    private Animator animator;
    private readonly int animatorPopId = Animator.StringToHash("spendtoken");

    private void OnEnable()
    {
        animator = GetComponent<Animator>();
        registerEvent();
        // Calling the handler directly shows the current count at once, without waiting for a
        // change event. This also fires the animation trigger.
        UsableOnWasUsed(category);
    }

    private void registerEvent()
    {
        category.AvailableTokensChanged += UsableOnWasUsed;
        registeredEvent = true;
    }

    private void OnDisable()
    {
        // This mirrors the subscription in OnEnable, so the handler is only attached while the
        // object is enabled.
        category.AvailableTokensChanged -= UsableOnWasUsed;
        registeredEvent = false;
    }

    private void UsableOnWasUsed(IUsageToken tokens)
    {
        // The animator is optional. Without one, only the text updates.
        if (animator != null)
        {
            animator.SetTrigger(animatorPopId);
        }

        UpdatetText(tokens.AvailableTokens);
    }

    public void UpdatetText(int newNumberOfUses)
    {
        usesText.text = newNumberOfUses.ToString();
    }
}
