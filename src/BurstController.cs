/*
 * Every two seconds, makes each listed particle system emit one particle and play; the first burst
 * comes two seconds after Start.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class BurstController : MonoBehaviour
{
    public List<ParticleSystem> particleSystems = null;

    void Start ()
    {
        StartCoroutine(EmitBursts());
    }

    IEnumerator EmitBursts ()
    {
        // The wait and one pass always run at least once; the coroutine ends only when the list is
        // found empty after a pass.
        do
        {
            yield return new WaitForSeconds(2);
            foreach (ParticleSystem particleSystem in particleSystems)
            {
                particleSystem.Emit(1);
                particleSystem.Play();
            }
        }
        while (particleSystems.Count > 0);

        yield return null;
    }
}
