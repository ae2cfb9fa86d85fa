/*
 * Spawns randomly chosen menu zombies at random spawn points under parentTransform, one every
 * spawnRate seconds, for as long as the coroutine runs. Each zombie gets a y position jittered
 * within positionVariation of its point and the point's walking direction. It also gets a
 * destination distanceToWalk away in that direction, where it destroys itself.
 */
using System.Collections;
using UnityEngine;

public class MenuZombieSpawner : MonoBehaviour 
{
	[System.Serializable]
	private class SpawnPoint 
	{
		public Transform SpawnTransform;

		public float positionVariation;

		public float distanceToWalk;

		public bool walkLeft;
	}	

	// VARIABLES //
	[SerializeField]
	private SpawnPoint[] spawnPoints;

	[SerializeField]
	private MenuZombie[] possibleZombies;

	[SerializeField]
	private Transform parentTransform;
    
    [SerializeField]
    private float spawnRate;

	// UNITY METHODS //
	private void Start()
	{
		StartCoroutine(Spawning());
	}

	// SPAWN TO RUN OFF ///
	private IEnumerator Spawning() 
	{
		while (true) 
        {
			var sp = spawnPoints[Random.Range(0,spawnPoints.Length)];

			MenuZombie newZombie = Instantiate(possibleZombies[Random.Range(0,possibleZombies.Length)]);
			newZombie.transform.SetParent(parentTransform);

			// For example, a point at y 2 with positionVariation 0.5 gives a y between 1.5 and
			// 2.5.
			float minY = sp.SpawnTransform.position.y - sp.positionVariation;
			float maxY = sp.SpawnTransform.position.y + sp.positionVariation;

			var pos = new Vector2(sp.SpawnTransform.position.x, Random.Range(minY, maxY));
			newZombie.transform.position = pos;

			newZombie.WalkLeft = sp.walkLeft;
			// For example, a point at x 10 with distanceToWalk 30 gives DestinationX 40 when
			// walking right and -20 when walking left.
			newZombie.DestinationX = (!sp.walkLeft) ? sp.SpawnTransform.position.x + sp.distanceToWalk : sp.SpawnTransform.position.x - sp.distanceToWalk;

			yield return new WaitForSeconds(spawnRate);
		}
	}

}
