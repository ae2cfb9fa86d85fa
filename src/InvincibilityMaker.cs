/*
 * Attaches an invincibility prefab to the lowest-health character within radius 2 of a point.
 * ValidPosition only needs some character in range, whatever its health.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InvincibilityMaker : MonoBehaviour, IPositionValidator
{
    [SerializeField] private GameObject invincibilityPrefab;

    public bool ValidPosition(Vector3 pos)
    {
        return weakestCharacterQuery(pos).Any();
    }

    public void GiveInvincibilityAtPosition(Vector3 pos)
    {
        // Sorting by CurrentHealth picks the weakest character. With an empty range the result is
        // null and nothing is spawned.
        var weakestCharacter = weakestCharacterQuery(pos).OrderBy(c => c.Character.Stats.CurrentHealth).FirstOrDefault();
        if (weakestCharacter == null)
            return;
    
        Instantiate(invincibilityPrefab, weakestCharacter.transform);
    }
    
    private IEnumerable<CharacterBehaviour> weakestCharacterQuery(Vector3 pos)
    {
        // Zero direction: only colliders overlapping the radius-2 circle at pos are reported.
        RaycastHit2D[] hits = Physics2D.CircleCastAll(pos, 2, Vector2.zero);
        return hits.Select(h => h.collider)
            .Select(c => c.GetComponent<CharacterBehaviour>())
            .Where(c => c != null);
    }
}
