/// <summary>
/// Anything that takes damage, told the amount and which dealer caused it.
/// </summary>
public interface IDamagable {
    void DealDamage(int damage, IDamageDealer damageDealer);
}
