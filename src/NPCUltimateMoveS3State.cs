/*
 * Runs an NPC ultimate move that fires a single ring of projectiles out from the NPC. Entering
 * spends the KI cost and may spawn a charge aura. Each frame keeps canBeDashAtk raised through the
 * charge window, and once timeCreate passes it launches all projectiles at once, spaced evenly
 * around a full circle. The shared S3UltimateHitCounter is cleared before the burst and again on
 * exit. The state returns to idle after endTime, or at once on any ReloadState call.
 */
using UnityEngine;

public class NPCUltimateMoveS3State : NPCUltimateMoveState
{
	private NpcControl _parent;

	private float _runStateTime = 0;
	private UltimateMoveS3Data stateData;
	
	private Vector3 atkDirection;
	private bool isSpawnProjectile;

	public NPCUltimateMoveS3State(NpcControl fighter) : base(fighter)
	{
		_stateID = StateID.UltimateMoveStateID;
		_parent = fighter;
	}

	public override void LoadData()
	{
		stateData = _parent.currentPowerData.ultimateMoveS3Data;
	}

	public override void EnterState()
	{
		_parent.ForceFacingEnemy();
		_parent.KI -= stateData.kiCost;
		_parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_CHARGE);
		_parent.animator.Play(AnimationIndex.eAnimationIndex.ULTIMATE_SKILL, stateData.animationName);
		isSpawnProjectile = false;
		atkDirection = _parent.GetOpDirection();
		_runStateTime = 0;
		if (stateData.chargeAuraPrefab.prefab != null)
		{
			var auraEff = _parent.effectSpam.SpawnPrefab(stateData.chargeAuraPrefab.prefab);
			auraEff.position = _parent.CalculatorSpawnPosition(stateData.chargeAuraPrefab.offset);
		}
	}

	public override void ReloadState(ReloadStateParam reloadData)
	{
		_parent.ChangeState(_parent.idleState);
	}

	public override void ExcuseState()
	{
		if (_runStateTime < stateData.chargeEnergyTime)
		{
			if (!_parent.canBeDashAtk)
			{
				_parent._oppenent.AlertUltimateMove();
			}
			_parent.canBeDashAtk = true;
		}
		else
		{
			_parent.canBeDashAtk = false;
		}

		// spam skill
		if (stateData.projectile.timeCreate < _runStateTime && !isSpawnProjectile)
		{
			isSpawnProjectile = true;
			_parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_LAUNCH);
			float nextRotate = 0;
			_parent.S3UltimateHitCounter = 0;
			for (int i = 0; i < stateData.numProjectile; i++)
			{
				// Rotates the stored attack direction about the z axis: with four projectiles the
				// angles are 0, 90, 180 and 270 degrees.
				Vector3 nextRotateVec = Quaternion.Euler(0,0, nextRotate)*atkDirection;
				nextRotateVec.Normalize();
				Transform projectile;
				projectile = _parent.effectSpam.SpawnPrefab(stateData.projectile.prefab);
				// Each projectile starts 5 units out from the spawn point along its own direction
				// and faces outward.
				projectile.position = _parent.CalculatorSpawnPosition(Vector3.zero) + nextRotateVec * 5;
				projectile.right = nextRotateVec;
				
				projectile.GetComponent<BaseSkill>().StartSkill(_parent);
				// Each projectile gets 1/numProjectile as its share: four projectiles get 0.25
				// each.
				projectile.GetComponent<BaseSkill>().SetHitData(HitDataIndexName.ULTIMATE_MOVE_0, 1f /stateData.numProjectile);
				projectile.GetComponent<BaseSkill>().IsS3Skill = true;
				nextRotate += 360f/stateData.numProjectile;
			}
			SingletonMono<CameraFxHandle>.I.ShakeShort();
		}
		_runStateTime += Time.deltaTime;
	}

	public override bool CanEnterState()
	{
		if (_parent.KI >= stateData.kiCost)
		{
			return true;
		}
		return false;
	}

	public override void ExitState()
	{
		_parent.canBeDashAtk = false;
		_parent.aiControl.CompleteTask();
		_parent.S3UltimateHitCounter = 0;
	}

	public override void CheckNextState()
	{
		if (_runStateTime > stateData.endTime)
		{
			_parent.ChangeState(_parent.idleState);
		}
	}
}
