/*
 * AI target handler that sends its character to pick up currency loot. Only characters holding a
 * weapon consider loot, and crowbars are skipped. Priority is 1 plus nearnessScore times a threat
 * factor that shrinks as more enemy colliders crowd the item. While handling, the character walks
 * to the closest pathfinding position, runs within 5 units, and at 0.2 units loots the item,
 * reports scrap to the scene's CurrencyLooter and destroys the item.
 */
using UnityEngine;
using System.Linq;

public class CurrencyLootBehaviour : AbstractTargetHandler<AbstractCurrencyLoot> {
    CurrencyLooter _currencyLooter;
    AbstractCurrencyLoot lastTarget;
    Vector3 lastTargetPosition;

    protected override float GetPriorityImpl(AbstractCurrencyLoot target) {
        var priorityScore = 1f + nearnessScore(target) * threatFactor(target);
        return priorityScore;
    }

    protected override void HandleImpl(AbstractCurrencyLoot target) {
        if (target == null) return;

        // The closest reachable position is looked up only when the target changes, then reused
        // while chasing the same item.
        var targetPosition = lastTargetPosition;
        if (target != lastTarget) {
            targetPosition = PathfindingHelper.ClosestPosition(target.Position);
            lastTargetPosition = targetPosition;    
        }

        lastTarget = target;
        var distance = Vector3.Distance(targetPosition, CharacterResponsibleFor.Position);
        if (distance < 5.0f) CharacterResponsibleFor.IsRunning = true;
        CharacterResponsibleFor.MoveTowards(targetPosition);

        var reachedItem = distance < 0.2f;
        if (!reachedItem) return;

        // Only scrap counts toward the found-scrap total; parts and crates do not. An item another
        // survivor looted in this frame is not counted again.
        if (target.Loot() && target is ScrapItem && ((ScrapItem)target).GivesScrap) _currencyLooter.ScrapLooted();
        Destroy(target.gameObject);
    }

    protected override bool IsValidTargetImpl(AbstractCurrencyLoot target) {
        return CharacterResponsibleFor.Character.Stats.WeaponItemSlot != null
            && !(target is CrowbarLoot);
    }

    float threatFactor(AbstractCurrencyLoot target) {
        // Enemies are searched for within three times the item's collider radius.
        float itemInteractionSize = target.GetComponent<CircleCollider2D>().radius * 3.0f;
        var enemiesNearScrap = Physics2D.OverlapCircleAll(target.Position, itemInteractionSize)
                                    .Select(c => c.GetComponents<IEnemy>())
                                    .Count(c => c.Length > 0);
        if (enemiesNearScrap == 0) return 1f;
        // Each nearby collider carrying an IEnemy counts once. For example, two such colliders
        // give 0.5, so priority drops from 1 + n to 1 + n/2.
        return 1f / enemiesNearScrap;
    }

    protected override void doOnEnable() {
        _currencyLooter = FindObjectOfType<CurrencyLooter>();
    }
}
