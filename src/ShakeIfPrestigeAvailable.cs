/*
 * Fires the canPrestige animator trigger whenever the parts balance covers the current prestige
 * cost, and resets the animator otherwise. It rechecks when the balance or the prestige level
 * changes, and once at Start for the initial state.
 */
using UnityEngine;

public class ShakeIfPrestigeAvailable : MonoBehaviour
{
    private Animator animator;
    private readonly int shakeAnimId = Animator.StringToHash("canPrestige");
    private PrestigeManager prestigeManager;
    private GameBalance gameBalance;

    /// <summary>
    /// Subscriptions are made on each enable and removed in OnDisable; Unity runs OnEnable before
    /// Start, so gameBalance is set by the time Start reads it.
    /// </summary>
    private void OnEnable()
    {
        prestigeManager = Component.FindObjectOfType<PrestigeManager>();
        prestigeManager.PrestigeLevelChanged += PrestigeChanged;

        gameBalance = GameBalance.Instance;
        gameBalance.PartsBalance.BalanceChanged += BalanceChanged;
    }

    private void OnDisable()
    {
        if (prestigeManager != null)
        {
            prestigeManager.PrestigeLevelChanged -= PrestigeChanged;
        }

        if (gameBalance != null)
        {
            gameBalance.PartsBalance.BalanceChanged -= BalanceChanged;
        }
    }

    void Start()
    {
        this.animator = GetComponent<Animator>();
        BalanceChanged(gameBalance.PartsBalance.Amount);
    }

    private void BalanceChanged(float balance)
    {
        long partsPrestigeCost = prestigeManager.Cost.Parts;

        if (balance >= partsPrestigeCost)
        {
            animator.SetTrigger(shakeAnimId);
        }
        else
        {
            // Rebind puts the animator back to its default state, stopping the shake; for example,
            // a balance of 399 against a cost of 400 lands here.
            animator.Rebind();
        }
    }

    private void PrestigeChanged(int level)
    {
        long partsPrestigeCost = prestigeManager.Cost.Parts;

        if (gameBalance.PartsBalance.Amount >= partsPrestigeCost)
        {
            animator.SetTrigger(shakeAnimId);
        }
        else
        {
            animator.Rebind();
        }
    }
}
