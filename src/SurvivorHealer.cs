/*
 * Heals the lowest-health character within radius 2 of a point by HealAmount, clamped at
 * MaxHealth. It also attaches a particle effect that follows that character. ValidPosition accepts
 * a position only if some character in range is below MaxHealth, and it uses the same query as
 * HealAtPosition.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SurvivorHealer : MonoBehaviour, IPositionValidator {
    [SerializeField] private int healAmount = 50;
    [SerializeField] private AttatchableParticleSystem healParticles;

    public int HealAmount { get { return healAmount; } set { healAmount = value; } }

    public bool ValidPosition(Vector3 pos) {
        return weakestCharacterQuery(pos).Any(c => c.Character.Stats.CurrentHealth < c.Character.Stats.MaxHealth);
    }

    public void HealAtPosition(Vector3 pos) {
        // FirstOrDefault returns null when no character is in range, and the method then returns
        // without healing.
        var weakestCharacter = weakestCharacterQuery(pos).OrderBy(c => c.Character.Stats.CurrentHealth).FirstOrDefault();
        if (weakestCharacter == null)
            return;

        weakestCharacter.Character.Stats.CurrentHealth += HealAmount;
        // The clamp caps the gain at the missing health. With MaxHealth 100 and the default 50, 30
        // becomes 80, and 70 would reach 120 and is cut to 100.
        if (weakestCharacter.Character.Stats.CurrentHealth >= weakestCharacter.Character.Stats.MaxHealth)
            weakestCharacter.Character.Stats.CurrentHealth = weakestCharacter.Character.Stats.MaxHealth;

        var particles = Instantiate(healParticles);
        // Rotation and scale are reset to zero and one, so the effect does not keep the prefab's
        // rotation or scale.
        particles.transform.eulerAngles = Vector3.zero;
        particles.transform.localScale = Vector3.one;
        particles.FollowTransform(weakestCharacter.transform);
    }

    private IEnumerable<CharacterBehaviour> weakestCharacterQuery(Vector3 pos) {
        RaycastHit2D[] hits = Physics2D.CircleCastAll(pos, 2, Vector2.zero);
        return hits.Select(h => h.collider)
            .Select(c => c.GetComponent<CharacterBehaviour>())
            .Where(c => c != null);
    }
}
