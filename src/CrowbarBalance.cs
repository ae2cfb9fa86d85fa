/*
 * Persists the crowbar count under the key "balance_crowbars".
 */
using SYMETRO.SaveX.SaveFactory;

public class CrowbarBalance : AbstractBalance {
    protected override string balanceName() {
        return "crowbars";
    }
}
