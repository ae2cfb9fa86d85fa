/*
 * Adds speedIncrease to the Agility of the parent character when it starts, and takes it back when
 * destroyed, so the boost lasts as long as this object does.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedBoost : MonoBehaviour
{
    private CharacterBehaviour character;
    [SerializeField] private int speedIncrease;

    void Start() {
        character = GetComponentInParent<CharacterBehaviour>();
        activateSpeedBoost();
    }

    private void activateSpeedBoost() {
        // Start and OnDestroy use the same amount, so the change cancels out if speedIncrease is
        // not edited in between.
        character.Character.Stats.Agility += speedIncrease;
    }

    private void OnDestroy() {
        character.Character.Stats.Agility -= speedIncrease;
    }
}
