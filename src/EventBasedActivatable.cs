using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// World object that is ready from the start and again after each cool-down; activating it raises
/// onActivate, which the scene hooks, and starts the cool-down.
/// </summary>
public class EventBasedActivatable : MonoBehaviour, IActivatable, ICost
{
    [SerializeField]
    private string identifier;

    [SerializeField]
    private GameBalance.GameEconomyAmount cost;

    [SerializeField]
    private float coolDown;

    [SerializeField]
    private UnityEvent onActivate = new UnityEvent();

    private bool coolingDown = true;
    private float remainingCoolDown;

    public event Action OnReadyToActivate;
    public event Action<float> OnCoolDownStarted;

    public string Identifier => identifier;
    public GameBalance.GameEconomyAmount Cost => cost;
    public bool IsReady => !coolingDown;

    /// <summary>
    /// Set when readiness is announced; the cost display clears it when its popup hides.
    /// </summary>
    public bool ReadyToActivate { get; set; }

    private void Update()
    {
        if (!coolingDown)
            return;

        // The first frame ends the initial zero cool-down, so readiness is announced once at start.
        remainingCoolDown -= Time.deltaTime;
        if (remainingCoolDown > 0)
            return;

        coolingDown = false;
        ReadyToActivate = true;
        OnReadyToActivate?.Invoke();
    }

    public void Activate()
    {
        onActivate.Invoke();
        coolingDown = true;
        remainingCoolDown = coolDown;
        ReadyToActivate = false;
        OnCoolDownStarted?.Invoke(coolDown);
    }

    public void NotEnoughResources()
    {
        // Shows the cost popup again, so the player sees what is missing.
        OnReadyToActivate?.Invoke();
    }
}
