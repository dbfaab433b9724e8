using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns block patterns from a pool, one behind the other, and despawns those that have passed the
/// cube. The tutorial sets testBlock to spawn its own sets instead of random patterns.
/// </summary>
public class BlockPatternManager : MonoBehaviour
{
	public Transform testBlock;
	public Transform[] blockPatterns;
	public string poolName = "BlockPatternPool";
	public float firstDistance = 2000;
	public float patternLength = 1500;
	private List<Transform> spawnedPatterns = new List<Transform>();

	static BlockPatternManager _instance;

	public static BlockPatternManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(BlockPatternManager)) as BlockPatternManager;
			}
			return _instance;
		}
	}

	public void SpawnBlockPatternFromPool(bool first)
	{
		Transform pattern = testBlock ? testBlock : blockPatterns[Random.Range(0, blockPatterns.Length)];
		float distance = firstDistance;
		if (!first && spawnedPatterns.Count > 0)
		{
			distance = spawnedPatterns[spawnedPatterns.Count - 1].position.z + patternLength;
		}
		spawnedPatterns.Add(PathologicalGames.PoolManager.Pools[poolName].Spawn(pattern, new Vector3(0, 0, distance), Quaternion.identity));
	}

	public void DespawnAllBlockPatterns()
	{
		foreach (Transform pattern in spawnedPatterns)
		{
			PathologicalGames.PoolManager.Pools[poolName].Despawn(pattern);
		}
		spawnedPatterns.Clear();
	}

	void Update()
	{
		for (int i = spawnedPatterns.Count - 1; i >= 0; i--)
		{
			if (spawnedPatterns[i].position.z < -patternLength)
			{
				PathologicalGames.PoolManager.Pools[poolName].Despawn(spawnedPatterns[i]);
				spawnedPatterns.RemoveAt(i);
			}
		}
	}
}
