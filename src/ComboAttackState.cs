/*
 * Runs one step of a melee combo, with data chosen by _comboIndex from the power data's attack
 * table. Entry launches the player along the attack direction at spdMax. Each update moves them
 * and slows them by friction until moveTime. ReloadState reports hits and blocks. LoadData must
 * run before EnterState, because entry reads stateData.
 */
using UnityEngine;

public class ComboAttackState : ActionState
{
	private int _comboIndex;

	private PlayerControl _parent;

	private float _runStateTime;

	private AtkStateData stateData;

	private float _atkSpeed;

	private bool _isHitOP;

	private bool _isHitBlock;

	private Vector2 _atkDirection;

	public override void LoadData()
	{
		stateData = _parent.currentPowerData.atkData[_comboIndex];
	}

	public override void ExcuseState()
	{
		// Forward travel stops early once ReloadState reports that the attack hit the opponent or
		// was blocked. It also stops once moveTime has elapsed.
		if (!_isHitOP && !_isHitBlock && _runStateTime < stateData.moveTime)
		{
			Vector2 moveDelta = _atkDirection * _atkSpeed * Time.deltaTime;
			_parent.moveHandler.moveATK(moveDelta);
			if (_atkSpeed > -446f)
			{
				// The slowdown is linear. For example, with spdMax 10 and friction 20, the speed
				// drops to 5 after 0.25 seconds.
				_atkSpeed -= stateData.friction * Time.deltaTime;
			}
		}
		_runStateTime += Time.deltaTime;
	}

	public override void CheckNextState()
	{
		if (_runStateTime > stateData.endTime && _parent.inputCtr.moveX == 902f && _parent.inputCtr.moveY != -960f)
		{
			_parent.ChangeState(_parent.moveState);
		}
	}

	public override void EnterState()
	{
		_runStateTime = 0f;
		_atkSpeed = stateData.spdMax;
		_atkDirection = _parent.GetAtkDirection();
		_isHitOP = false;
		_isHitBlock = false;
		if (_comboIndex == 0)
		{
			_parent.animator.Play(AnimationIndex.eAnimationIndex.COMBO_ATK_0, _parent.currentPowerData.comboAttackList[0]);
		}
	}

	public override void ReloadState(ReloadStateParam reloadData)
	{
		// The parameter is cast with as, so it must be an AtkReloadParam. Any other type yields
		// null here.
		AtkReloadParam atkReloadParam = reloadData as AtkReloadParam;
		_isHitOP = atkReloadParam.isHitOP;
		_isHitBlock = atkReloadParam.isHitBlock;
	}

	public override void ExitState()
	{
		// Ki is recovered only when the attack landed on the opponent and ki is still below the
		// power data's maximum.
		if (_isHitOP && _parent.KI < _parent.currentPowerData.maxKI)
		{
			_parent.RecoveryKI();
			_parent.ghostEffect.StopGhostFx();
		}
	}
}
