using DG.Tweening;
using UnityEngine;

public abstract class AbstractCurrencyLoot : MonoBehaviour, ICharacterTarget {
    [SerializeField] private long pointsReward = 1;
    private IPointsAdder pointsAdder;
    [SerializeField] private VariableSound lootingSound;
    public void PlayLootSound() {
        GameObjectSingleton<SoundSpawner>.Instance.PlaySound(lootingSound, transform.position);
    }

    public Vector3 Position {
        get {
            return transform.position;
        }
    }
    private bool wasLootet;
    public bool Loot() {
        // Guards against a second pickup during the shrink animation, so currency and points are
        // granted only once; false tells the caller the item was looted before.
        if (wasLootet) {
            return false;
        }
        wasLootet = true;
        lootImpl();
        var prestigeMultiplicator = PrestigePointsMultiplicatorFactory.Instance;
        // Points go through the prestige multiplicator after the subclass has granted its
        // currency.
        prestigeMultiplicator.AddPoints(pointsReward);
        return true;
    }

    protected abstract void lootImpl();

    protected virtual void lootAnimation() {
        PlayLootSound();
        var t = transform.DOScale(Vector3.zero, 0.5f);
        t.SetEase(Ease.InOutElastic);
        // The object is destroyed only after the half-second shrink finishes.
        t.OnComplete(() => Destroy(gameObject));
    }
}
