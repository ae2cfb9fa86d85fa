/*
 * Shows the mega-heal visual and plays its sound. It then hides the visual again after the given
 * number of seconds.
 */
using System.Collections;
using UnityEngine;

public class MegaHealRepresentation : MonoBehaviour
{
    [SerializeField]
    private GameObject megaHeal;
    [SerializeField]
    private VariableSound healSound;

    public void EnableHeal(float duration) 
    {
        // No position is passed, unlike the group heal sound.
        GameObjectSingleton<SoundSpawner>.Instance.PlaySound(healSound);
        megaHeal.SetActive(true);
        StartCoroutine(delayDisableHealEffect(duration));
    }

    private IEnumerator delayDisableHealEffect(float duration)
    {
        yield return new WaitForSeconds(duration);
        megaHeal.SetActive(false);
    }
}
