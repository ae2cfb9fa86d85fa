/*
 * Attaches one copy of a prefab to the lowest-health character near a point. ValidPosition and
 * GivePrefabAtPosition run the same circle query, so a position counts as valid only when some
 * character there is below MaxHealth.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GiveOneCharacterMyPrefab : MonoBehaviour, IPositionValidator
{
    [SerializeField] private GameObject prefab;

    public bool ValidPosition(Vector3 pos)
    {
        return weakestCharacterQuery(pos).Any(c => c.Character.Stats.CurrentHealth < c.Character.Stats.MaxHealth);
    }

    public void GivePrefabAtPosition(Vector3 pos)
    {
        // The lowest CurrentHealth wins. FirstOrDefault gives null when no character is in range,
        // and the method then returns.
        var weakestCharacter = weakestCharacterQuery(pos).OrderBy(c => c.Character.Stats.CurrentHealth).FirstOrDefault();
        if (weakestCharacter == null)
            return;

        // Passing the character's transform as parent makes the copy a child, so it follows that
        // character.
        Instantiate(prefab, weakestCharacter.transform);
    }

    private IEnumerable<CharacterBehaviour> weakestCharacterQuery(Vector3 pos)
    {
        // This is a circle of radius 2 around pos. With a zero direction the cast does not travel,
        // so it reports colliders that overlap the circle.
        RaycastHit2D[] hits = Physics2D.CircleCastAll(pos, 2, Vector2.zero);
        // Despite the name, the results are not ordered here. Callers sort or filter them.
        return hits.Select(h => h.collider)
            .Select(c => c.GetComponent<CharacterBehaviour>())
            .Where(c => c != null);
    }
}
