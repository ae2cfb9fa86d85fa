using System.Collections;
using UnityEngine;

/// <summary>
/// Shows a melee swing: the character's weapon sprite appears on this renderer for a moment.
/// </summary>
public class MeleeAttackRepresentation : MonoBehaviour {
    [SerializeField] private SpriteRenderer swingRenderer;
    [SerializeField] private float showDuration = 0.2f;

    private Character character;

    public void Setup(Character characterToShow) {
        this.character = characterToShow;
    }

    public void TrigerMeleeAttack() {
        StopAllCoroutines();
        StartCoroutine(this.showSwing());
    }

    private IEnumerator showSwing() {
        this.swingRenderer.sprite = this.character.Stats.WeaponItemSlot.WeaponType.WeaponIcon;
        this.swingRenderer.enabled = true;
        yield return new WaitForSeconds(this.showDuration);
        this.swingRenderer.enabled = false;
    }
}
