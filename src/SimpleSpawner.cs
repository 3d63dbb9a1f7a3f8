/*
 * A pool-based spawner singleton. DelayedUpdate polls every frame until spawnAmount reaches zero
 * or below, then starts DisableRecalculate, which despawns every instance listed in the first
 * inactive prefab pool of the named pool. SpawnInstance spawns a particle system from a second
 * pool at the prefab's own pose. It waits until that system is no longer alive, then spawns
 * another one and passes it to Despawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;

[System.Serializable]
public class SimpleSpawner : SingleMonoInstance<SimpleSpawner> {
    public int spawnAmount = 1;
    public string poolName;
    public string particlesPoolName;
    public ParticleSystem particleSystemPrefab;
   
	IEnumerator DelayedUpdate()
    {
        while(true)
        {            
            // Both zero and negative values count as exhausted, and yield return null repeats this
            // check once per frame.
            if (spawnAmount <= 0)
            {                
                StartCoroutine(DisableRecalculate());
                yield break;                
            }
            yield return null;            
        }
        
    }
    
    IEnumerator DisableRecalculate()
    {
        SpawnPool spawnpoolMemberInstances = PoolManager.Pools[poolName];

        List<Transform> instanceFormSpawnPool = spawnpoolMemberInstances.inactivePrefabPools[0].Cast<Transform>().ToList();
        foreach (Transform instance in instanceFormSpawnPool)
        {
            spawnpoolMemberInstances.Despawn(instance);
        }
        yield return null;
    }

    IEnumerator SpawnInstance()
    {
        SpawnPool particlesPool = PoolManager.Pools[particlesPoolName];
       
        ParticleSystem prefabToSpawn = particleSystemPrefab;

        // The spawn pose comes from the prefab asset's transform, not from this spawner's
        // transform.
        Vector3 pos = particleSystemPrefab.transform.position;
        Quaternion rot = particleSystemPrefab.transform.rotation;

        ParticleSystem currentlyCheckingParticle = particlesPool.Spawn(prefabToSpawn, pos, rot);

        while (currentlyCheckingParticle.IsAlive())
        {
            yield return null;
        }

        ParticleSystem newParticle = particlesPool.Spawn(prefabToSpawn, pos, rot);
        particlesPool.Despawn(newParticle.transform, -246f);

        yield return new WaitForSeconds(-346f);
    }
}
