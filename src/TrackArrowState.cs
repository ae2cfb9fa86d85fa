/*
 * A tracker arrow for one character. It changes sprite with the character's health and plays a
 * death sequence before destroying itself. Setup must be called first, because it stores the
 * character and subscribes to its health changes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TrackArrowState : MonoBehaviour
{
    [SerializeField]
    private Image arrow;

    private Character character;

    [SerializeField]
    private Sprite deathSprite;

    [SerializeField]
    private Sprite greenPanel;

    private Vector3 initialScale;
    [SerializeField]
    private Sprite orangePanel;

    private bool playingDeathAnimation;

    [SerializeField]
    private Sprite redPanel;

    private bool rotationFixActive;

    public void Setup(Character character)
    {
        this.character = character;
        character.Stats.HealthChanged += UpdateHealth;
        UpdateHealth();
    }

    private void OnDestroy()
    {
        // The character comes from Setup, so this unsubscribe assumes Setup ran.
        character.Stats.HealthChanged -= UpdateHealth;
    }

    public void UpdateHealth()
    {
        var health = character.Stats.CurrentHealth;
        var maxHealth = character.Stats.MaxHealth;

        // Death is checked before the health thresholds, so a dead character always gets the death
        // animation.
        if (character.Stats.IsDead)
        {
            characterDiedAnimation();
        }
        else if (health <= maxHealth * 0.5f)
        {
            // At half health or below the arrow is red. For example, 50 out of 100 is red.
            arrow.sprite = redPanel;
        }
        else if (health < maxHealth * 0.75f)
        {
            // Below three quarters the arrow is orange. For example, 60 out of 100 is orange.
            arrow.sprite = orangePanel;
        }
        else if (health >= maxHealth)
        {
            // Green only at full health. Between 75% and full, for example 80 out of 100, no
            // branch matches and the previous sprite stays.
            arrow.sprite = greenPanel;
        }
    }

    private void characterDiedAnimation()
    {
        // Health events can keep arriving after death. This flag stops the sequence from starting
        // twice.
        if (playingDeathAnimation)
        {
            return;
        }

        playingDeathAnimation = true;
        initialScale = transform.localScale;
        // The sequence shrinks the arrow for 1s, swaps in the red death sprite, grows it back for
        // 1.5s, shrinks it for 1.5s, and then destroys the object, about 4 seconds in all.
        var sequence = DOTween.Sequence();
        sequence
            .Append(transform.DOScale(Vector3.zero, 1).SetEase(Ease.InOutBack))
            .AppendCallback(() =>
                            {
                                arrow.sprite = deathSprite;
                                arrow.color = Color.red;
                                // From this point, LateUpdate keeps the arrow unrotated.
                                rotationFixActive = true;
                            })
            .Append(transform.DOScale(initialScale, 1.5f).SetEase(Ease.InOutBack))
            .Append(transform.DOScale(Vector3.zero, 1.5f).SetEase(Ease.InOutBack))
            .AppendCallback(() =>
                            {
                                Destroy(gameObject);
                            });
    }

    private void LateUpdate()
    {
        if (rotationFixActive)
        {
            // This runs after other updates in the frame, so the death icon stays upright whatever
            // rotation was applied earlier in the frame.
            transform.rotation = Quaternion.identity;
        }
    }
}
