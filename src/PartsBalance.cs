/*
 * Persists the parts count under the key "balance_parts".
 */
using SYMETRO.SaveX.SaveFactory;

public class PartsBalance : AbstractBalance {
    protected override string balanceName() {
        return "parts";
    }
}
