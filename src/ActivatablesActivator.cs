/*
 * Each frame that the mouse clicker gives a world position, finds the 2D collider there and checks
 * for a ready IActivatable. It charges any ICost on that object from GameBalance and only then
 * activates it, logging the spent parts and scrap as analytics sinks.
 */
using UnityEngine;

public class ActivatablesActivator : MonoBehaviour {
    private WorldMouseClicker mouseClicker;
    private void Start() => mouseClicker = FindObjectOfType<WorldMouseClicker>();

    private void Update() {
        if (!mouseClicker.TryGetWorldPosition(out var pos))
            return;

        activate(pos);
    }

    private void activate(Vector3 pos) {
        // A zero direction makes the raycast a point test at the clicked position.
        var hit = Physics2D.Raycast(pos, Vector2.zero).collider;

        if (hit == null) return; // no Highlighted target

        var highlightable = hit.GetComponent<IActivatable>();
        if (highlightable == null) return; // Highlighted target is not Highlightable

        if (!highlightable.IsReady)
            return;

        if (!checkCost(hit, highlightable))
            return;

        highlightable.Activate();
    }

    /// <summary>
    /// Objects without an ICost activate for free. When funds fall short, the target is told and
    /// nothing is deducted.
    /// </summary>
    private static bool checkCost(Collider2D hit, IActivatable highlightable) {
        var cost = hit.GetComponent<ICost>();
        if (cost != null) {
            var neededAmount = cost.Cost;

            if (!GameBalance.Instance.SufficientFunds(neededAmount)) {
                highlightable.NotEnoughResources();

                return false;
            }
            var consumed = GameBalance.Instance.ReduceAmount(neededAmount);

            if (consumed.Parts > 0)
                GameAnalyticsHelper.Resource(GameAnalyticsSDK.GAResourceFlowType.Sink, "parts", consumed.Parts,
                    "activatable", highlightable.Identifier);

            if (consumed.Scrap > 0)
                GameAnalyticsHelper.Resource(GameAnalyticsSDK.GAResourceFlowType.Sink, "scrap", consumed.Scrap,
                    "activatable", highlightable.Identifier);
        }
        return true;
    }
}
