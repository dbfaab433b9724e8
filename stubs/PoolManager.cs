// Stand-in for PathologicalGames' PoolManager: named pools that re-use despawned instances of a prefab
// or instantiate one, and despawn by deactivating.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool
	{
		Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			Transform instance = null;
			foreach (var pair in prefabOf)
				if (pair.Value == prefab && !pair.Key.gameObject.activeSelf)
					instance = pair.Key;
			if (instance == null)
				prefabOf[instance = Object.Instantiate(prefab, pos, rot)] = prefab;
			instance.position = pos;
			instance.rotation = rot;
			instance.gameObject.SetActive(true);
			return instance;
		}

		public void Despawn(Transform instance) { instance.gameObject.SetActive(false); }
	}

	public static class PoolManager
	{
		public static Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}
}
