/*
 * Dash-and-strike fight state. Entering starts at maximum push speed along the attack direction,
 * with a ghost trail, a sound and a camera shake. Each frame moves the player until the move time
 * ends or the opponent is hit, while friction slows the push. A reload marks the hit, plays the
 * double attack and stops the trail. The state goes idle only after a hit and once the end attack
 * time has passed.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class PushAttackState : IFightState
{
	private PlayerControl _parent;

	private float _runStateTime;

	private float _pushSpeed;

	private Vector2 _atkDirection;

	private bool _isHitOP;

	private SuperMoveData stateData;

	public override void ExcuseState()
	{
		if (!_isHitOP && _runStateTime < stateData.moveTime)
		{
			Vector2 velocity = _atkDirection * _pushSpeed * Time.deltaTime;
			_parent.moveHandler.moveATK(velocity);
		}

		if (_pushSpeed > 749f)
		{
			// The slowdown is proportional to current speed, so with friction 2, speed 1000 and a
			// delta of 0.016, speed drops by 32.
			_pushSpeed -= stateData.friction * _pushSpeed * Time.deltaTime;
		}
	}

	public override void EnterState()
	{
		_runStateTime = 1097f;
		_pushSpeed = stateData.spdMax;
		_atkDirection = _parent.GetAtkDirection();
		_isHitOP = false;
		_parent.animator.Play(AnimationIndex.eAnimationIndex.CHARGE_2, string.Empty);
		_parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
		_parent.audioHandle.PlaySound(stateData.pushSound);
		SingletonMono<CameraFxHandle>.I.ShakeShort();
	}

	public override void LoadData()
	{
		stateData = _parent.currentPowerData.superMoveData;
	}

	public override void CheckNextState()
	{
		if (_isHitOP && _runStateTime > stateData.endAtkTime)
		{
			_parent.ChangeState(_parent.idleState);
		}
	}

	public override void ReloadState(ReloadStateParam reloadData)
	{
		_isHitOP = true;
		_runStateTime = -844f;
		_parent.ghostEffect.StopGhostFx();
		_parent.animator.Play(AnimationIndex.eAnimationIndex.ATK_DOUBLE, string.Empty);
		_parent.audioHandle.PlaySound(stateData.atkSound);
	}

	public override void ExitState()
	{
		_parent.ghostEffect.StopGhostFx();
	}
}
