/*
 * Ultimate-move fight state gated on KI. Entering faces the enemy, spends the KI, plays a sound
 * and animation, resets the timer and may spawn a charge aura at an offset. Each frame advances
 * the timer and alerts the opponent during the charge window. Any reload, or passing the end time,
 * returns the state to idle.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class UltimateMoveS3State : IFightState
{
	private PlayerControl _parent;

	private float _runStateTime;

	private UltimateMoveS3Data stateData;

	private Vector3 atkDirection;

	private bool isSpawnProjectile;

	public override void LoadData()
	{
		stateData = _parent.currentPowerData.ultimateMoveS3Data;
	}

	public override void EnterState()
	{
		_parent.ForceFacingEnemy();
		_parent.KI -= stateData.kiCost;
		_parent.audioHandle.PlaySound(SoundIndex.ATK_13);
		_parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_NORMAL_1, stateData.animationName);
		isSpawnProjectile = false;
		atkDirection = _parent.GetOpDirection();
		_runStateTime = 0f;
		// If no aura prefab is set, the effect is simply skipped.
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

	public override void ExcuseState()
	{
		if (_runStateTime < stateData.chargeEnergyTime && !_parent.canBeDashAtk)
		{
			_parent._oppenent.AlertUltimateMove();
			_parent.canBeDashAtk = true;
		}
		_runStateTime += Time.deltaTime;
	}

	public override bool CanEnterState()
	{
		return _parent.KI >= stateData.kiCost;
	}

	public override void ExitState()
	{
		// Resetting the S3 hit counter and the dash flag lets the next use start clean.
		_parent.S3UltimateHitCounter = 0;
		_parent.canBeDashAtk = false;
		MoreMountains.NiceVibrations.MMVibrationManager.AndroidCancelVibrations();
	}

	public override void CheckNextState()
	{
		if (_runStateTime > stateData.endTime)
		{
			_parent.ChangeState(_parent.idleState);
		}
	}
}
