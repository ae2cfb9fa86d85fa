/*
 * Plays a sound and then, every 0.1 s for duration seconds, adds health to each character whose
 * collider on characterMask overlaps a circle of radius around this object, clamping each at
 * MaxHealth. With the defaults that is 5 health per tick for about 100 ticks.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Heals every character in the circle each tick, healPerSecond per second, for duration seconds.
/// </summary>
public class GroupHeal : MonoBehaviour {
    private const float interval = 0.1f;

    [SerializeField]
    private float duration = 10;

    [SerializeField]
    private float healPerSecond = 50;

    [SerializeField]
    private float radius = 1;

    [SerializeField]
    private LayerMask characterMask;

    [SerializeField]
    private VariableSound healSound;
    /// <summary>
    /// OnEnable runs on every enable, so re-enabling the object plays the sound again and starts
    /// another healing coroutine.
    /// </summary>
    private void OnEnable() {
        GameObjectSingleton<SoundSpawner>.Instance.PlaySound(healSound, transform.position);
        StartCoroutine(healRoutine());
    }

    private IEnumerator healRoutine() {
        for (float elapsed = 0; elapsed < duration; elapsed += interval) {
            // The area is queried again each tick, so characters that walk in or out change who
            // gets healed.
            var charactersToHeal = charactersInArea();
            foreach (var c in charactersToHeal)
            {
                // A 0.1 s tick adds a tenth of healPerSecond.
                c.Character.Stats.CurrentHealth += healPerSecond * interval;
                // The clamp keeps health from passing MaxHealth. For example, 98 + 5 becomes 100.
                if (c.Character.Stats.CurrentHealth >= c.Character.Stats.MaxHealth){
                    c.Character.Stats.CurrentHealth = c.Character.Stats.MaxHealth;
                }
            }
            yield return new WaitForSeconds(interval);
        }
    }

    private CharacterBehaviour[] charactersInArea() {
        var colliders = Physics2D.OverlapCircleAll(transform.position, radius, characterMask.value);
        return colliders.Select(c => c.GetComponent<CharacterBehaviour>()).Where(t => t != null).ToArray();
    }
}
