/*
 * When spawned from a pool, plays the clip unless the game is muted, then despawns after the
 * longer of the clip length and lifeTime.
 */
using UnityEngine;
using PathologicalGames;

public class AutoPlayAudio : MonoBehaviour
{
	public AudioSource source;
	public float lifeTime;
	void OnSpawned(SpawnPool pool)
	{
		if (!SingletonMono<InGameManager>.I.isMute) source.Play();
		if (this.lifeTime < source.clip.length) pool.Despawn(this.transform, source.clip.length);
		else pool.Despawn(this.transform, this.lifeTime);
	}
}
