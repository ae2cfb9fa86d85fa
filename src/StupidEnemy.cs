using System.Linq;
using Pathfinding;
using UnityEngine;

/// <summary>
/// The zombie: walks through the pathfinding agent on the same object to the nearest survivor and
/// hurts it every attackDelay seconds while it is within attackRange. It dies when its health is
/// used up and counts as a kill of the session.
/// </summary>
public class StupidEnemy : MonoBehaviour, IEnemy, IDamageDealer {
    [SerializeField] private int health = 100;
    [SerializeField] private int damage = 10;
    [SerializeField] private float attackRange = 0.6f;
    [SerializeField] private float attackDelay = 1f;

    private IAstarAI agent;
    private float stoppedUntil;
    private float nextAttackTime;

    public Vector3 Position {
        get { return transform.position; }
    }

    public bool IsStopped {
        get { return Time.time < this.stoppedUntil; }
    }

    /// <summary>
    /// A stopped zombie neither walks nor attacks for the duration.
    /// </summary>
    public void StopMoving(float duration) {
        this.stoppedUntil = Time.time + duration;
    }

    /// <summary>
    /// Hits after the killing one, in the same frame, are ignored, so a kill counts once.
    /// </summary>
    public void DealDamage(int damage, IDamageDealer damageDealer) {
        if (this.health <= 0) return;

        this.health -= damage;
        if (this.health > 0) return;

        GameSessionStatsFactory.Instance.AddKill();
        Destroy(this.gameObject);
    }

    private void Awake() {
        this.agent = GetComponent<IAstarAI>();
    }

    private void Update() {
        var target = FindObjectsOfType<CharacterBehaviour>()
                    .OrderBy(c => Vector2.Distance(c.Position, this.Position))
                    .FirstOrDefault();

        this.agent.isStopped = this.IsStopped || target == null;
        if (this.agent.isStopped) return;

        this.agent.destination = target.Position;

        if (Vector2.Distance(target.Position, this.Position) > this.attackRange || Time.time < this.nextAttackTime) return;

        this.nextAttackTime = Time.time + this.attackDelay;
        target.DealDamage(this.damage, this);
    }
}
