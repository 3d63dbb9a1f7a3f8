/*
 * Runs an NPC ultimate move that fires a volley of projectiles spread evenly in time. Entering
 * spends the KI cost, works out the gap between shots and may spawn a charge aura. Each frame
 * keeps canBeDashAtk raised during the charge window and fires at most one due shot. Any
 * ReloadState call cuts the move short, and the state returns to idle once endTime has passed and
 * every shot has gone.
 */
using UnityEngine;

public class NPCUltimateMoveS2State : NPCUltimateMoveState
{
	private NpcControl _parent;

	private float _runStateTime = 0;
	private UltimateMoveS2Data stateData;
	

	/// <summary>
	/// Shots fired so far; it also serves as the index of the next shot when its due time is worked
	/// out.
	/// </summary>
	private int mNumSpawnedProjectile;
	private float mDeltaTime;

	private Vector3 atkDirection;

	public NPCUltimateMoveS2State(NpcControl fighter) : base(fighter)
	{
		_stateID = StateID.UltimateMoveStateID;
		_parent = fighter;
	}

	public override void LoadData()
	{
		stateData = _parent.currentPowerData.ultimateMoveS2Data;
	}

	public override void EnterState()
	{
		_parent.ForceFacingEnemy();

		_parent.KI -= stateData.kiCost;
		_parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_CHARGE);
		_parent.animator.Play(AnimationIndex.eAnimationIndex.ULTIMATE_SKILL, stateData.animationName);

		atkDirection = _parent.GetOpDirection();
		_runStateTime = 0;
		mNumSpawnedProjectile = 0;
		// Spreads the shots evenly from timeCreate to endTime: e.g. timeCreate 0.5, endTime 2.5, 5
		// shots gives a 0.5 s gap. A single shot has no gap.
		mDeltaTime = stateData.numProjectile > 1 ? (stateData.endTime - stateData.projectile.timeCreate) / (stateData.numProjectile - 1) : 0;
		if(stateData.chargeAuraPrefab.prefab !=null)
		{
			Transform auraEffect = _parent.effectSpam.SpawnPrefab(stateData.chargeAuraPrefab.prefab);
			auraEffect.position = _parent.CalculatorSpawnPosition(stateData.chargeAuraPrefab.offset);
		}
	}	

	public override void ReloadState(ReloadStateParam reloadData)
	{
		_parent.ChangeState(_parent.idleState);
	}

	public override void ExitState()
	{
		_parent.canBeDashAtk = false;
		_parent.aiControl.CompleteTask();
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
		if (stateData.projectile.timeCreate + mDeltaTime * mNumSpawnedProjectile < _runStateTime &&
		    mNumSpawnedProjectile < stateData.numProjectile)
		{
			_parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_LAUNCH);
			Transform projectile;
			projectile = _parent.effectSpam.SpawnPrefab(stateData.projectile.prefab);
			if(stateData.randomPos)
			{
				// Keeps x and z of the offset and scales y by a random factor from -1 to 2.
				projectile.position =
					_parent.CalculatorSpawnPosition(new Vector3(stateData.projectile.offset.x,
						stateData.projectile.offset.y * Random.Range(-1f, 2f), stateData.projectile.offset.z));
			}
			else
			{
				projectile.position = _parent.CalculatorSpawnPosition(stateData.projectile.offset);
			}
			// Every shot uses the direction captured on entry, so the volley does not follow the
			// opponent.
			projectile.right = atkDirection;
			projectile.GetComponent<BaseSkill>().StartSkill(_parent);
			// Each shot is given 1/numProjectile as its share: five shots get 0.2 each.
			projectile.GetComponent<BaseSkill>().SetHitData(HitDataIndexName.ULTIMATE_MOVE_0, 1f /stateData.numProjectile);
			SingletonMono<CameraFxHandle>.I.ShakeShort();
			mNumSpawnedProjectile++;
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

	public override void CheckNextState()
	{
		// The last shot is due at endTime, so the volley ends once it has fired.
		if (_runStateTime > stateData.endTime && mNumSpawnedProjectile >= stateData.numProjectile)
		{
			_parent.ChangeState(_parent.idleState);
		}
	}
}
