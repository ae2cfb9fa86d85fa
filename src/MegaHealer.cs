/*
 * Heals every character listed in GameSettingsFactory by HealAmountPerSecond once per second while
 * healEnabled is true, clamping each at MaxHealth. Heal sets the flag, shows the representation
 * and starts the coroutine. Update counts time and clears the flag after Duration, and the
 * coroutine stops at its next check.
 */
using System.Collections;
using UnityEngine;


public class MegaHealer : MonoBehaviour
{
    [SerializeField]
    private float duration;
    [SerializeField]
    private int healAmountPerSecond;

    [SerializeField] private MegaHealRepresentation representaion;
    private bool healEnabled;
    private float timer;

    public float Duration
    {
        get { return duration; }
        set { duration = value; }
    }

    public int HealAmountPerSecond
    {
        get { return healAmountPerSecond; }
        set { healAmountPerSecond = value; }
    }

    private void Update()
    {
        if (healEnabled == false)
            return;

        timer += Time.deltaTime;

        // Resetting the timer here lets the next Heal call count from zero.
        if(timer >= Duration)
        {
            healEnabled = false;
            timer = 0;
        }
    }

    private IEnumerator healRoutine()
    {
        var wait = new WaitForSeconds(1);

        // The first heal lands at once, before any wait. With a Duration of 3.5, heals happen at
        // 0, 1, 2 and 3 seconds, and the loop exits at 4.
        while (healEnabled)
        {
            foreach (var character in GameSettingsFactory.Instance.Characters)
            {
                character.Stats.CurrentHealth += HealAmountPerSecond;
                if (character.Stats.CurrentHealth >= character.Stats.MaxHealth)
                {
                    character.Stats.CurrentHealth = character.Stats.MaxHealth;
                }
            }

            yield return wait;
        }
        
    }

    public void Heal()
    {
        healEnabled = true;
        // The visual uses the same Duration as the healing window.
        representaion.EnableHeal(Duration);
        StartCoroutine(healRoutine());
    }
}
