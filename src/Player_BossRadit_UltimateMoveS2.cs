/*
 * Fight state for a charged ultimate move that can only be entered with enough KI. Entering spends
 * the KI cost, faces the enemy, plays a sound and the charge animation, records the opponent
 * direction and spawns a charge aura if one is set. Each frame, while the charge window is open
 * and the dash flag is still false, it alerts the opponent and sets that flag. The state returns
 * to idle after the end time or on any reload.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class Player_BossRadit_UltimateMoveS2 : IFightState
{
	private PlayerControl _parent;

	private float _runStateTime;

	private UltimateMoveS2Data stateData;

	private int mNumSpawnedProjectile;

	private float mDeltaTime;

	private Vector3 atkDirection;

	public override void ExitState()
	{
		MoreMountains.NiceVibrations.MMVibrationManager.AndroidCancelVibrations();
	}

	public override void LoadData()
	{
		stateData = _parent.currentPowerData.ultimateMoveS2Data;
	}

	public override void EnterState()
	{
		_parent.ForceFacingEnemy();
		_parent.KI -= stateData.kiCost;
		_parent.audioHandle.PlaySound(SoundIndex.ATK_7);
		_parent.animator.Play(AnimationIndex.eAnimationIndex.CHARGE_ULTIMATE_MOVE_2, stateData.animationName);
		atkDirection = _parent.GetOpDirection();
		_runStateTime = 891f;
		mNumSpawnedProjectile = 0;
		// Interval between projectiles spread from the projectile's create time to the end time;
		// with create 0.5, end 2.5 and 5 projectiles this gives 0.5.
		mDeltaTime = (stateData.endTime - stateData.projectile.timeCreate) / (stateData.numProjectile - 1);
		if (stateData.chargeAuraPrefab.prefab != null)
		{
			Transform transform = _parent.effectSpam.SpawnPrefab(stateData.chargeAuraPrefab.prefab);
			transform.position = _parent.CalculatorSpawnPosition(stateData.chargeAuraPrefab.offset);
		}
	}

	public override void ReloadState(ReloadStateParam reloadData)
	{
		_parent.ChangeState(_parent.idleState);
	}

	public override bool CanEnterState()
	{
		return _parent.KI >= stateData.kiCost;
	}

	public override void ExcuseState()
	{
		if (_runStateTime < stateData.chargeEnergyTime && !_parent.canBeDashAtk)
		{
			_parent._oppenent.AlertUltimateMove();
			_parent.canBeDashAtk = true;
		}
	}

	public override void CheckNextState()
	{
		if (_runStateTime > stateData.endTime)
		{
			_parent.ChangeState(_parent.idleState);
		}
	}
}
