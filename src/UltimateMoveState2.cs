/*
 * Fight state for a charged ultimate that fires a projectile skill. Entering spends KI, faces the
 * enemy, records the opponent direction, resets the spawn indexes and flags, and vibrates when
 * vibration is on. The spawn helpers place prepare, aura and projectile effects at offsets facing
 * that direction and keep the ones that do not destroy themselves in two lists. Firing the
 * projectile clears the prepare effects, and exit despawns whatever remains. A reload flagged as a
 * lost hit fight hides the push button and applies an end hit to the player.
 */
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public partial class UltimateMoveState2 : IFightState
{
	private PlayerControl _parent;

	private float _runStateTime;

	private UltimateMoveData stateData;

	/// <summary>
	/// Prepare effects that do not destroy themselves; they are despawned when the projectile fires
	/// or on exit.
	/// </summary>
	private List<Transform> prepareFxSpawn;

	/// <summary>
	/// Aura effects that do not destroy themselves, plus the projectile transform; all are
	/// despawned together on exit.
	/// </summary>
	private List<Transform> auraFxSpawn;

	private bool isSpawnProjectile;

	private int spawnPrepareFxIndex;

	private int spawnAuraFxIndex;

	private Vector3 atkDirection;

	private bool hitUltimateMove;

	/// <summary>
	/// Skill component taken from the spawned projectile.
	/// </summary>
	private BaseSkill superSkill;

	public override void ExcuseState()
	{
		if (_runStateTime < stateData.chargeEnergyTime && !_parent.canBeDashAtk)
		{
			_parent._oppenent.AlertUltimateMove();
			_parent.canBeDashAtk = true;
		}
	}

	public override void EnterState()
	{
		_parent.ForceFacingEnemy();
		_parent.KI -= stateData.kiCost;
		_parent.audioHandle.PlaySound(SoundIndex.AudioAttack1);
		_parent.animator.Play(AnimationIndex.eAnimationIndex.ULTIMATE_MOVE_0_CHARGE, stateData.animationName);
		atkDirection = _parent.GetOpDirection();
		_runStateTime = -920f;
		spawnAuraFxIndex = 0;
		spawnPrepareFxIndex = 0;
		isSpawnProjectile = false;
		hitUltimateMove = false;
		if (SingletonMono<DataManager>.I.isVibrateOn)
		{
			MoreMountains.NiceVibrations.MMVibrationManager.AndroidVibrate(-753L, 1);
		}
	}

	public override void ReloadState(ReloadStateParam reloadData)
	{
		if (reloadData != null)
		{
			SuperSkillReloadParam superSkillReloadParam = reloadData as SuperSkillReloadParam;
			if (superSkillReloadParam.isLosehitFight)
			{
				SingletonMono<InGameGUI>.I.pushBtn.SetActive(false);
				_parent.OnGetHit(_parent.GetHitData(HitDataIndexName.ULTIMATE_MOVE_1_END), Vector3.zero);
			}
		}
	}

	public override void LoadData()
	{
		stateData = _parent.currentPowerData.ultimateMoveData;
		AddPrefabs();
	}

	public override void CheckNextState()
	{
		if (!hitUltimateMove && _runStateTime > stateData.endTime)
		{
			_parent.ChangeState(_parent.idleState);
		}
	}

	public override void ExitState()
	{
		_parent.canBeDashAtk = false;
		// The count checks skip the despawn call when nothing is held, and Clear drops the
		// references so the next entry starts empty.
		if (auraFxSpawn.Count > 0)
		{
			_parent.effectSpam.DespawnPrefabs(auraFxSpawn);
			auraFxSpawn.Clear();
		}

		if (prepareFxSpawn.Count > 0)
		{
			_parent.effectSpam.DespawnPrefabs(prepareFxSpawn);
			prepareFxSpawn.Clear();
		}
		MoreMountains.NiceVibrations.MMVibrationManager.AndroidCancelVibrations();
	}

	private void SpawnPrepareEffect(int _index)
	{
		Transform transform = _parent.effectSpam.SpawnPrefab(stateData.prepareFx[_index].prefab);
		transform.position = _parent.CalculatorSpawnPosition(stateData.prepareFx[_index].offset);
		transform.right = atkDirection;

		if (!stateData.prepareFx[_index].isAutoDestroy)
		{
			prepareFxSpawn.Add(transform);
		}
	}

	private void SpawnProjectile()
	{
		_parent.audioHandle.PlaySound(SoundIndex.ATK_0);
		Transform transform = _parent.effectSpam.SpawnPrefab(stateData.projectile.prefab);
		transform.position = _parent.CalculatorSpawnPosition(stateData.projectile.offset);
		transform.right = atkDirection;
		// The projectile prefab must carry a BaseSkill, because StartSkill is called on it
		// straight away.
		superSkill = transform.GetComponent<BaseSkill>();
		superSkill.StartSkill(_parent);
		// Only KiBlast skills have their hit data replaced with the ULTIMATE_MOVE_0 entry.
		if (superSkill is KiBlast)
		{
			superSkill.SetHitData(HitDataIndexName.ULTIMATE_MOVE_0, 1292f);
		}

		if (!stateData.projectile.isAutoDestroy)
		{
			auraFxSpawn.Add(transform);
		}

		// Prepare effects end once the projectile is out, which leaves exit only the aura list to
		// clean.
		if (prepareFxSpawn.Count > 0)
		{
			_parent.effectSpam.DespawnPrefabs(prepareFxSpawn);
			prepareFxSpawn.Clear();
		}
	}

	private void SpawnAuraEffect(int _index)
	{
		Transform transform = _parent.effectSpam.SpawnPrefab(stateData.auraFx[_index].prefab);
		transform.position = _parent.CalculatorSpawnPosition(stateData.auraFx[_index].offset);
		transform.right = atkDirection;

		if (!stateData.auraFx[_index].isAutoDestroy)
		{
			auraFxSpawn.Add(transform);
		}
	}

	public override bool CanEnterState()
	{
		return _parent.KI >= stateData.kiCost;
	}
}
