/*
 * Combo multiplier that starts at 1 and rises by one per increaseMultiplier call. It falls back to
 * 1 after coolDown seconds pass without another increase.
 */
using System.Collections;
using UnityEngine;

public class Multiplier : MonoBehaviour {
    public delegate void OnMultiplierChanged(float newMultiplier);

    public delegate void OnMultiplierReset(float lastMultiplier);

    [SerializeField] private readonly float coolDown = 1f;

    private UnityEngine.Coroutine resetCoroutine;

    private float _value = 1f;

    public float Value {
        get {
            return _value;
        }

        private set {
            _value = value;
            fireMultiplierChanged();
        }
    }

    public event OnMultiplierChanged MultiplierChanged;
    public event OnMultiplierReset MultiplierReset;


    public void increaseMultiplier() {
        Value += 1;
        if (resetCoroutine != null)
            StopCoroutine(resetCoroutine);
        // Restarting the coroutine on each increase means only the timer from the last call can
        // reset the value.
        resetCoroutine = StartCoroutine(resetMultiplier());
    }

    private void fireMultiplierChanged() {
        MultiplierChanged?.Invoke(Value);
    }

    private IEnumerator resetMultiplier() {
        yield return new WaitForSeconds(coolDown);
        // Reset reports the value reached before it drops to 1, and that drop then also raises
        // MultiplierChanged.
        MultiplierReset?.Invoke(Value);
        Value = 1;
    }
}
