using UnityEngine;

/// <summary>
/// One kind of work for the character on the same object. Each frame the CharacterBehaviour asks
/// every enabled handler for its best target and lets the one with the highest priority handle it.
/// </summary>
public abstract class AbstractTargetHandler : MonoBehaviour {
    public CharacterBehaviour CharacterResponsibleFor { get; private set; }

    /// <summary>
    /// Chooses this frame's target and returns its priority; 0 when there is none.
    /// </summary>
    public abstract float FindBestTarget();

    public abstract void HandleBestTarget();

    private void OnEnable() {
        this.CharacterResponsibleFor = this.GetComponent<CharacterBehaviour>();
        this.doOnEnable();
    }

    protected virtual void doOnEnable() {
    }
}

/// <summary>
/// Finds the scene's targets of type T, keeps the valid ones, scores them and handles the best.
/// Priorities must be above 0.
/// </summary>
public abstract class AbstractTargetHandler<T> : AbstractTargetHandler where T : MonoBehaviour {
    private T bestTarget;

    public override float FindBestTarget() {
        float bestPriority = 0;
        this.bestTarget = null;

        foreach (var target in FindObjectsOfType<T>()) {
            if (!this.IsValidTargetImpl(target)) continue;

            var priority = this.GetPriorityImpl(target);
            if (priority <= bestPriority) continue;

            bestPriority = priority;
            this.bestTarget = target;
        }

        return bestPriority;
    }

    public override void HandleBestTarget() {
        this.HandleImpl(this.bestTarget);
    }

    /// <summary>
    /// 1 on the spot, falling towards 0 with distance: 0.5 at one unit, 0.25 at three.
    /// </summary>
    protected float nearnessScore(T target) {
        return 1f / (1f + Vector3.Distance(target.transform.position, this.CharacterResponsibleFor.Position));
    }

    protected abstract float GetPriorityImpl(T target);
    protected abstract void HandleImpl(T target);
    protected abstract bool IsValidTargetImpl(T target);
}
