// Stand-in for PathologicalGames PoolManager: named spawn pools (made on first use) that spawn copies of
// the prefab of that name (the engine's placeholder for missing prefabs), and keep despawned instances,
// deactivated, for the next Spawn of the same name.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool
	{
		public string poolName;

		List<Transform> _despawned = new List<Transform>();

		public SpawnPool(string poolName)
		{
			this.poolName = poolName;
		}

		public Transform Spawn(string prefabName)
		{
			_despawned.RemoveAll(t => t == null);
			Transform instance = _despawned.Find(t => t.name == prefabName);
			if (instance != null)
			{
				_despawned.Remove(instance);
				instance.gameObject.SetActive(true);
				return instance;
			}
			GameObject go = (GameObject)Object.Instantiate(Resources.Load(prefabName));
			go.name = prefabName;
			go.SetActive(true);
			return go.transform;
		}

		public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot)
		{
			ParticleSystem instance = Object.Instantiate(prefab);
			instance.transform.position = pos;
			instance.transform.rotation = rot;
			return instance;
		}

		public void Despawn(Transform instance)
		{
			instance.gameObject.SetActive(false);
			_despawned.Add(instance);
		}
	}

	// The pools by name; asking for a name that has no pool makes one.
	public class SpawnPoolsDict : Dictionary<string, SpawnPool>
	{
		public new SpawnPool this[string key]
		{
			get
			{
				SpawnPool pool;
				if (!TryGetValue(key, out pool))
				{
					pool = new SpawnPool(key);
					Add(key, pool);
				}
				return pool;
			}
			set { base[key] = value; }
		}
	}

	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}
}
