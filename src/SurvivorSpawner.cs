/*
 * Creates a character object for each entry in GameSettingsFactory's character list that has none
 * yet. It then places all existing and new survivors at random spawn points and raises
 * FinishedSpawning with the full set. It runs at every wave start and when SurvivorManager adds a
 * survivor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public sealed class SurvivorSpawner : MonoBehaviour
{
	[SerializeField]
	private GameObject characterPrefab;

	[SerializeField]
	private Transform[] spawnpoints;

	public event Action<IEnumerable<CharacterBehaviour>> FinishedSpawning;

	public CharacterBehaviour[] SpawnedSurvivors { get; set; }

	// Use this for initialization
	void Start()
	{
		RAGameManager.FindInstance().WaveStarted += InstanceOnWaveStarted;
	}

	private void InstanceOnWaveStarted(int i)
	{
		SpawnSurvivors();
	}

	public void SpawnSurvivors()
	{
		var settings = GameSettingsFactory.Instance;
		var characters = settings.Characters;

		var existingCharacterBehaviours = FindObjectsOfType<CharacterBehaviour>();
		var spawnedSurvivors = new List<CharacterBehaviour>(existingCharacterBehaviours);

		foreach (var character in characters)
		{
			// Characters already bound to a CharacterBehaviour in the scene are skipped, so
			// repeated calls create objects only for new entries.
			if (existingCharacterBehaviours.Any(c => c.Character == character))
			{
				continue;
			}

			var characterGameObject = Instantiate(characterPrefab);
			positionCharacter(characterGameObject);

			var characterBehaviour = characterGameObject.GetComponent<CharacterBehaviour>();
			characterBehaviour.AssignCharacter(character);

			spawnedSurvivors.Add(characterBehaviour);
		}

		SpawnedSurvivors = spawnedSurvivors.ToArray();

		foreach (var survivor in SpawnedSurvivors)
		{
			var gameObject = survivor.gameObject;
			// Every survivor, old or new, is moved to a randomly chosen spawn point. Several
			// survivors can land on the same point.
			gameObject.SetActive(false);
			positionCharacter(gameObject);
			gameObject.SetActive(true);
		}

		if (FinishedSpawning != null) FinishedSpawning(SpawnedSurvivors);
	}

	private void positionCharacter(GameObject tempCharacter)
	{
		var spawn = spawnpoints[UnityEngine.Random.Range(0, spawnpoints.Length)];
		tempCharacter.transform.SetPositionAndRotation(spawn.position, spawn.rotation);
	}
}
