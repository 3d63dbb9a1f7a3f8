/*
 * Repeatedly spawns the prefab from a named pool at this object's position and rotation.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ReallySimpleParticleSpawner : MonoBehaviour
{
	public bool renewSpawns = true;
	public float spawnInterval = 0.5f;
	public string poolName;
	public GameObject prefab;

	
	IEnumerator RepeatSpawnLoop()
	{
		// Rechecked after each wait, so clearing it stops spawning after the current interval.
		while(renewSpawns)
		{
			PoolManager.Pools[poolName].Spawn( prefab, transform.position, transform.rotation );

			yield return new WaitForSeconds( spawnInterval );
		}
	}
}
