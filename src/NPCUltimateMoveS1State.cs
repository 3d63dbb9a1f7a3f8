/*
 * Runs an NPC ultimate move that fires one projectile at the opponent. Entering spends the KI
 * cost. Each frame keeps canBeDashAtk raised through the charge window, spawns the projectile on
 * the first frame and starts it once timeCreate has passed. ReloadState then picks the outcome: a
 * loss applies a hit to the NPC, an end signal returns to idle, and a clash starts a push contest
 * that keeps the state alive past endTime.
 */
using UnityEngine;

public class NPCUltimateMoveS1State : NPCUltimateMoveState
{
	private NpcControl _parent;

	private float _runStateTime = 0;
	private UltimateMoveS1Data stateData;
	
	private bool isSpawnProjectile = false;
	
	BaseSkill superSkill;
	private Vector3 atkDirection;

	private bool hitUltimateMove;
	/// <summary>
	/// Guards StartSkill so it runs once per use, either from ExcuseState after timeCreate or from
	/// ExitState if the state is left first.
	/// </summary>
	private bool mIsStartSkill = false;

	/// <summary>
	/// Seconds left until the next push in a clash; when it drops below zero a push is sent and it
	/// is reset to a random 0 to 0.4 s.
	/// </summary>
	private float _pushUltimateMoveSpd;

	public NPCUltimateMoveS1State(NpcControl fighter) : base(fighter)
	{
		_stateID = StateID.UltimateMoveStateID;
		_parent = fighter;
	}

	public override void LoadData()
	{
		stateData = _parent.currentPowerData.ultimateMoveS1Data;
	}

	public override void EnterState()
	{
		_parent.ForceFacingEnemy();

		_parent.KI -= stateData.kiCost;
		_parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_CHARGE);
		_parent.animator.Play(AnimationIndex.eAnimationIndex.ULTIMATE_SKILL, stateData.animationName);

		atkDirection = _parent.GetOpDirection();
		_runStateTime = 0;
		isSpawnProjectile = false;
		hitUltimateMove = false;
		mIsStartSkill = false;
	}

	public override void ReloadState(ReloadStateParam reloadData)
	{
		if (reloadData != null)
		{
			SuperSkillReloadParam reloadParam = reloadData as SuperSkillReloadParam;
			// The checks run in order, so a lose flag wins over an end flag, and an end flag over
			// a clash.
			if (reloadParam.isLosehitFight)
			{
				SingletonMono<InGameGUI>.I.pushBtn.SetActive(false);
				_parent.OnGetHit(_parent.GetHitData(HitDataIndexName.ULTIMATE_MOVE_LOSE), Vector3.zero);
			}
			else if(reloadParam.isEndSkill)
			{
				_parent.ChangeState(_parent.idleState);
			}
			else if (reloadParam.isHitSuperSkill)
			{
				hitUltimateMove = true;
				SingletonMono<InGameGUI>.I.pushBtn.SetActive(true);
			}
		}
	}

	public override void ExitState()
	{
		if (!mIsStartSkill && superSkill != null)
		{
			mIsStartSkill = true;
			superSkill.StartSkill(_parent);
		}
		_parent.canBeDashAtk = false;
		_parent.aiControl.CompleteTask();
	}

	public override bool CanEnterState()
	{
		if (_parent.KI >= stateData.kiCost)
		{
			return true;
		}
		return false;
	}

	public override void ExcuseState()
	{
		if (_runStateTime < stateData.chargeEnergyTime)
		{
			if (!_parent.canBeDashAtk)
			{
				// The alert fires only on the frame the flag turns from false to true; ExitState
				// clears the flag, so each use alerts once.
				_parent._oppenent.AlertUltimateMove();
			}

			_parent.canBeDashAtk = true;
		}
		else
		{
			_parent.canBeDashAtk = false;
		}

		// spam skill
		if (!isSpawnProjectile)
		{
			_parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_LAUNCH);
			Transform projectile;
			projectile = _parent.effectSpam.SpawnPrefab(stateData.projectile.prefab);
			projectile.position = _parent.CalculatorSpawnPosition(stateData.projectile.offset);
			
			// Aimed at the opponent's current position rather than at the direction stored on
			// entry.
			projectile.right = ((_parent._oppenent.transform.position - projectile.position)).normalized;

			superSkill = projectile.GetComponent<BaseSkill>();
			isSpawnProjectile = true;
			SingletonMono<CameraFxHandle>.I.ShakeNormalWithFlash();
		}

		if (stateData.projectile.timeCreate < _runStateTime && !mIsStartSkill)
		{
			mIsStartSkill = true;
			superSkill.StartSkill(_parent);
		}

		if (hitUltimateMove)
		{
			if (_pushUltimateMoveSpd < 0)
			{
				_pushUltimateMoveSpd = Random.Range(0f, 0.4f);
				superSkill.OwnerPushSpeed(stateData.pushSpeed);
			}
			else
			{
				_pushUltimateMoveSpd -= Time.deltaTime;
			}
		}
		_runStateTime += Time.deltaTime;
	}

	public override void CheckNextState()
	{
		if (!hitUltimateMove)
		{
			if (_runStateTime > stateData.endTime)
			{
				_parent.ChangeState(_parent.idleState);
			}
		}
	}
}
