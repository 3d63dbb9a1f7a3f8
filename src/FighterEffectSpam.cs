/*
 * Spawns and places a fighter's visual effects, mostly from the shared "InGameEffect" pool, plus a
 * few instantiated aura objects parented to the body. Init must run first: it caches the first
 * child as the body root and its "SPRITE" child, creates a helper spawn-point child, and registers
 * a pool for each effect prefab. Most spawn methods move that helper to a prefab's offset to turn
 * it into a world position. Aura methods record spawned instances in one shared list so that a
 * later hide call can despawn them all together.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class FighterEffectSpam : MonoBehaviour
{
	[Header ("Shost Prefabs Object")]
	public Transform ghostPrefab;
	[Header ("Aura Prefabs Object")]
	public FighterEffectItem auraPrefab;
	public FighterEffectItem chargeKiGround1Prefab;
	public FighterEffectItem chargeKiGround2Prefab;
	private Transform bodyRoot;
	private Transform spriteTransform;
	[Header ("Tranform Aura Prefabs Object")]
	public FighterEffectItem tranformAuraPrefab;
	[Header ("Super Aura Object")]
	public FighterEffectItem superAuraFx;
	[Header ("Move Prefabs Object")]
	public FighterEffectItem jumpFXPrefab;
	public FighterEffectItem moveFXPrefab;
	public FighterEffectItem smokeFXPrefab;
	[Header ("Hit Prefabs Object")]
	public FighterEffectItem groundSmash;
	public FighterEffectItem blockFxPrefab;
	[Header ("Ultra FX")]
	public FighterEffectItem UltraFXPrefab;
	/// <summary>
	/// Child of bodyRoot used as a probe: setting its local position turns a body-relative offset
	/// into world space, following the body's rotation and scale.
	/// </summary>
	private Transform spawnPoint;
	private SpawnPool effectPool;
	private AudioHandle audioHandle;
	/// <summary>
	/// Shared by ShowAura and ShowAuraTranform, so either hide call also despawns entries added by
	/// the other.
	/// </summary>
	private List<Transform> activeAuraEffects;
	private GameObject superAuraObject;
	/// <summary>
	/// Stays Vector3.one in this class; multiplied per axis into each effect's scale.
	/// </summary>
	private Vector3 effectScale = Vector3.one;
	
	public void SpawnMoveFX (bool isFlip)
	{
		Transform trans = effectPool.Spawn (moveFXPrefab.prefab);
		trans.position = CalculatorSpawnPosition (moveFXPrefab.offset);
		// Mirrors the sprite horizontally, so the move prefab needs a SpriteRenderer.
		trans.GetComponent<SpriteRenderer> ().flipX = isFlip;
	}

	public void SpawnGroundSmashFX ()
	{
	}

	private void CreateSuperAuraFX ()
	{
		superAuraObject = Instantiate (superAuraFx.prefab.gameObject);
		// The return value is discarded; the call only moves spawnPoint, which the next two lines
		// read.
		CalculatorSpawnPosition (superAuraFx.offset);
		superAuraObject.transform.position = spawnPoint.position;
		superAuraObject.transform.rotation = spawnPoint.rotation;
		superAuraObject.transform.localScale = Vector3.Scale (superAuraObject.transform.localScale, effectScale);
		superAuraObject.transform.SetParent (bodyRoot);
		// Kept inactive until ShowSuperFX(true) shows it.
		superAuraObject.SetActive (false);
	}

	private void AddPrefabPool (Transform prefab, int preloadAmount = 1, int limitAmount = 1)
	{
		// Pools are keyed by prefab name, so a repeat call for the same name is ignored and the
		// first preloadAmount stands.
		if (!effectPool.prefabPools.ContainsKey (prefab.name)) {
			PrefabPool prefabPool = new PrefabPool (prefab);
			prefabPool.preloadAmount = preloadAmount;
			// Despawned instances are kept for reuse instead of being destroyed.
			prefabPool.cullDespawned = false;
			effectPool.CreatePrefabPool (prefabPool);
		}
	}

	public Transform SpawnPrefab (Transform prefab)
	{
		return effectPool.Spawn (prefab);
	}

	public void ShowAura (bool isShow, bool isOnGround = true, Color auraColor = default)
	{
		if (isShow) {
			audioHandle.PlaySound (SoundIndex.KI_CHARGE_START);
			audioHandle.PlaySound (SoundIndex.KI_CHARGE_LOOP);
			Transform trans = effectPool.Spawn (auraPrefab.prefab);
			trans.GetComponent<SpriteRenderer> ().color = auraColor;
			// Placed at the sprite rather than the spawn point, with the body's local rotation.
			trans.position = spriteTransform.position;
			trans.localRotation = bodyRoot.localRotation;
			// Starts from the prefab asset's scale, not the instance's, so a reused pooled
			// instance is not scaled twice.
			trans.localScale = Vector3.Scale (auraPrefab.prefab.localScale, effectScale);
			activeAuraEffects.Add (trans);
			if (isOnGround) {
				Transform trans1 = effectPool.Spawn (chargeKiGround1Prefab.prefab);
				trans1.position = CalculatorSpawnPosition (chargeKiGround1Prefab.offset);
				activeAuraEffects.Add (trans1);
				Transform trans2 = effectPool.Spawn (chargeKiGround2Prefab.prefab);
				trans2.position = CalculatorSpawnPosition (chargeKiGround2Prefab.offset);
				activeAuraEffects.Add (trans2);
			}
		} else {
			audioHandle.StopSoundSmooth (SoundIndex.KI_CHARGE_LOOP);
			int i = 0;
			// The count is read once, and the list is cleared afterwards so the next show starts
			// empty.
			for (int count = activeAuraEffects.Count; i < count; i++) {
				effectPool.Despawn (activeAuraEffects [i]);
			}
			activeAuraEffects.Clear ();
		}
	}

	public void DespawnPrefabs (List<Transform> prefabs)
	{
		int i = 0;
		for (int count = prefabs.Count; i < count; i++) {
			effectPool.Despawn (prefabs [i]);
		}
	}

	public void SpawnJumpFX ()
	{
		audioHandle.PlaySound (SoundIndex.JUMP);
		Transform trans = effectPool.Spawn (jumpFXPrefab.prefab);
		trans.position = CalculatorSpawnPosition (jumpFXPrefab.offset);
	}

	public void SpawnSmokeFX ()
	{
		Transform trans = effectPool.Spawn (smokeFXPrefab.prefab);
		trans.position = CalculatorSpawnPosition (smokeFXPrefab.offset);
	}

	/// <summary>
	/// Example: with the body root at (5,2,0), unrotated and x-scale -1 to face left, offset
	/// (1,0,0) gives (4,2,0), so offsets follow facing.
	/// </summary>
	public Vector3 CalculatorSpawnPosition (Vector3 offset)
	{
		spawnPoint.localPosition = offset;
		return spawnPoint.position;
	}

	public void SpawnBlockFX (Vector3 position)
	{
		Transform trans = effectPool.Spawn (blockFxPrefab.prefab);
		trans.position = position;
	}

	public void AddNewPrefab (Transform prefab, int preloadAmount = 1, int limitAmount = 1)
	{
		AddPrefabPool (prefab, preloadAmount, limitAmount);
	}

	public void ShowSuperFX (bool isShow)
	{
		// Null until Init has called CreateSuperAuraFX.
		if (superAuraObject != null) {
			superAuraObject.SetActive (isShow);
		}
	}

	public void SetBodySize (Vector3 body)
	{
	}
    
	/// <summary>
	/// Ignores rotation and scale: offset (1,0,0) at a body at (5,2,0) gives (6,2,0) whichever way
	/// it faces.
	/// </summary>
	public Vector3 CalculatorWorldSpawnPosition (Vector3 offset)
	{
		return bodyRoot.position + (offset * 1f);
	}

	public void AddUltraFX ()
	{
		GameObject ultraFx = Instantiate (UltraFXPrefab.prefab.gameObject);
		CalculatorSpawnPosition (UltraFXPrefab.offset);
		ultraFx.transform.position = spawnPoint.position;
		ultraFx.transform.rotation = spawnPoint.rotation;
		ultraFx.transform.localScale = Vector3.Scale (ultraFx.transform.localScale, effectScale);
		// SetParent keeps the world pose set above, so the effect then moves with the body.
		ultraFx.transform.SetParent (bodyRoot);
	}

	/// <summary>
	/// Unlike CreateSuperAuraFX, each call makes a new object that stays active and is not stored.
	/// </summary>
	public void ActiveSuperAuraFX ()
	{
		GameObject superAura = Instantiate (superAuraFx.prefab.gameObject);
		CalculatorSpawnPosition (superAuraFx.offset);
		superAura.transform.position = spawnPoint.position;
		superAura.transform.rotation = spawnPoint.rotation;
		superAura.transform.localScale = Vector3.Scale (superAura.transform.localScale, effectScale);
		superAura.transform.SetParent (bodyRoot);
	}

	public void ShowAuraTranform (bool isShow, Color auraColor = default)
	{
		if (isShow) {
			Transform trans = effectPool.Spawn (tranformAuraPrefab.prefab);
			trans.GetComponent<SpriteRenderer> ().color = auraColor;
			trans.position = spriteTransform.position;
			trans.localRotation = bodyRoot.localRotation;
			trans.localScale = Vector3.Scale (tranformAuraPrefab.prefab.localScale, effectScale);
			activeAuraEffects.Add (trans);
		} else {
			int i = 0;
			for (int count = activeAuraEffects.Count; i < count; i++) {
				effectPool.Despawn (activeAuraEffects [i]);
			}
			activeAuraEffects.Clear ();
		}
	}

	public void DespawnPrefab (Transform prefab)
	{
		effectPool.Despawn (prefab);
	}

	public void Init ()
	{
		activeAuraEffects = new List<Transform> ();
		audioHandle = this.GetComponent<AudioHandle> ();
		// The body root must be the first child, holding a child named "SPRITE".
		bodyRoot = this.transform.GetChild (0);
		spriteTransform = bodyRoot.Find ("SPRITE");
		GameObject point = new GameObject ("SpamEffPoint");
		point.transform.SetParent (bodyRoot);
		point.transform.localPosition = Vector3.zero;
		point.transform.localScale = new Vector3 (1, 1, 1);
		spawnPoint = point.transform;
		// A pool with this name must already be registered before Init runs.
		effectPool = PoolManager.Pools ["InGameEffect"];
		// Preloads 10 ghost instances.
		AddPrefabPool (ghostPrefab, 10, 30);
		AddPrefabPool (auraPrefab.prefab);
		AddPrefabPool (tranformAuraPrefab.prefab);
		AddPrefabPool (chargeKiGround1Prefab.prefab);
		AddPrefabPool (chargeKiGround2Prefab.prefab);
		AddPrefabPool (jumpFXPrefab.prefab, 1, 5);
		AddPrefabPool (smokeFXPrefab.prefab, 1, 20);
		AddPrefabPool (moveFXPrefab.prefab, 1, 20);
		AddPrefabPool (groundSmash.prefab);
		AddPrefabPool (blockFxPrefab.prefab, 1, 10);
		// Runs last because it reads spawnPoint and bodyRoot, which are set above.
		CreateSuperAuraFX ();
	}

	public void Despawn (Transform prefab, float time)
	{
		// Passes the delay on to the pool, which despawns the instance after that time.
		effectPool.Despawn (prefab, time);
	}
}
