using UnityEngine;
using System.Collections;

public class ReallySimpleParticleSpawner : MonoBehaviour {

	public string poolName;
	public ParticleSystem prefab;
	public float spawnInterval = 1f;

	void Start () {
		StartCoroutine ( ParticleSpawner () );
	}

	/// <summary>
	/// Spawns one effect at once, then one every spawnInterval seconds, until the GameObject is
	/// deactivated or destroyed.
	/// </summary>
	IEnumerator ParticleSpawner () {
		while (true)
		{
			// FOR THIS TO WORK, YOU'LL NEED TO CREATE A POOL IN THE POOL MANAGER. THE EASIEST WAY
			// TO DO THIS IS TO CREATE ONE INSTANCE OF IT IN THE SCENE AND DELETE IT AFTER !
			PathologicalGames.PoolManager.Pools[poolName].Spawn(prefab,transform.position,transform.rotation);
			yield return new WaitForSeconds(spawnInterval);
		}

	}
	
}
