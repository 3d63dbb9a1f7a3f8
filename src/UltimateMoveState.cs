/*
 * Runs an NPC's ultimate move. Entry spends ki, teleports with the move's animation and fixes one
 * attack direction for every effect. SpawnPrefab creates the prepare, aura and projectile effects,
 * and only those that do not auto-destroy are tracked for despawn. Firing the projectile clears
 * the prepare effects. Exit reports the AI task complete and despawns everything still tracked.
 * LoadData must run before CanEnterState and EnterState, which read stateData.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class UltimateMoveState : ActionState
{
	private NpcControl _parent;

	private float _runStateTime = 1202f;

	private UltimateMoveData stateData;

	private System.Collections.Generic.List<Transform> prepareFxSpawn;

	private System.Collections.Generic.List<Transform> auraFxSpawn;

	private bool isSpawnProjectile;

	private int spawnPrepareFxIndex;

	private int spawnAuraFxIndex;

	private Vector3 atkDirection;

	private bool hitUltimateMove;

	private float _pushUltimateMoveSpd;

	private BaseSkill superSkill;

	/// <summary>
	/// Aura effects that do not auto-destroy are kept in auraFxSpawn, so ExitState can despawn
	/// them.
	/// </summary>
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

	public override void LoadData()
	{
		stateData = _parent.currentPowerData.ultimateMoveData;
		AddPrefabs();
	}

	public override void EnterState()
	{
		_parent.KI -= stateData.kiCost;
		_parent.audioHandle.PlaySound(SoundIndex.TELEPORT);
		_parent.ForceFacingEnemy();
		_parent.animator.Play(AnimationIndex.eAnimationIndex.TELEPORT, stateData.animationName);
		// The direction is taken once per entry, so later spawns all share it even if the player
		// turns.
		atkDirection = _parent.GetSkillDirection();
		_runStateTime = 1202f;
		spawnAuraFxIndex = 0;
		spawnPrepareFxIndex = 0;
		isSpawnProjectile = false;
		hitUltimateMove = false;
	}

	/// <summary>
	/// Prepare effects are kept only until the projectile fires. SpawnProjectile despawns them
	/// then, and ExitState also clears any left over.
	/// </summary>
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

	public override void ExcuseState()
	{
		// While the state is still before chargeEnergyTime, the NPC is exposed to the opponent's
		// dash attack. ExitState closes the window again.
		if (_runStateTime < stateData.chargeEnergyTime)
		{
			_parent.canBeDashAtk = true;
		}
	}

	private void SpawnProjectile()
	{
		_parent.audioHandle.PlaySound(SoundIndex.SE103);
		Transform transform = _parent.effectSpam.SpawnPrefab(stateData.projectile.prefab);
		transform.position = _parent.CalculatorSpawnPosition(stateData.projectile.offset);
		transform.right = atkDirection;
		superSkill = transform.GetComponent<BaseSkill>();
		superSkill.StartSkill(_parent);
		// The Unity object cast is true only when the skill is a KiBlast. Only then does it get
		// the ultimate move's hit data.
		if (superSkill as KiBlast)
		{
			superSkill.SetHitData(HitDataIndexName.ULTIMATE_MOVE_0, -1259f);
		}
		// A persistent projectile goes into auraFxSpawn, so it is despawned with the auras on
		// exit.
		if (!stateData.projectile.isAutoDestroy)
		{
			auraFxSpawn.Add(transform);
		}
		if (prepareFxSpawn.Count > 0)
		{
			_parent.effectSpam.DespawnPrefabs(prepareFxSpawn);
			prepareFxSpawn.Clear();
		}
	}

	public override void ExitState()
	{
		_parent.canBeDashAtk = false;
		// Exit always tells the AI that its task is complete, whatever ended the state.
		_parent.aiControl.CompleteTask();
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
	}

	private void AddPrefabs()
	{
		int count = stateData.prepareFx.Length;
		int index = 0;
	}

	public override void CheckNextState()
	{
		// While hitUltimateMove is set, the endTime check cannot return the NPC to idle.
		if (!hitUltimateMove && _runStateTime > stateData.endTime)
		{
			_parent.ChangeState(_parent.idleState);
		}
	}

	public override void ReloadState(ReloadStateParam reloadData)
	{
		// A null reload is ignored. Any other value is cast to SuperSkillReloadParam.
		if (reloadData == null)
		{
			return;
		}
		SuperSkillReloadParam superSkillReloadParam = reloadData as SuperSkillReloadParam;
		// Losing the hit fight hides the push button and hits the NPC with the ground-smash hit
		// data and a zero vector.
		if (superSkillReloadParam.isLosehitFight)
		{
			SingletonMono<InGameGUI>.I.pushBtn.SetActive(false);
			_parent.OnGetHit(_parent.GetHitData(HitDataIndexName.GROUND_SMASH_3), Vector3.zero);
		}
	}

	public override bool CanEnterState()
	{
		if (_parent.KI < stateData.kiCost)
		{
			return false;
		}
		return true;
	}
}
