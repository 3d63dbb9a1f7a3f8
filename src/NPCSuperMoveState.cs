/*
 * Runs an NPC dash attack in two phases that share one timer. First the NPC slides along the
 * attack direction while friction wears its speed down. Once ReloadState reports contact, a strike
 * phase follows with its own animation and sound. CheckNextState hands control back to the AI when
 * the current phase's time limit passes.
 */
using UnityEngine;

// trạng thái dash tới trước, đi 1 khoảng cách thì đánh.
public class NPCSuperMoveState : BasicState
{
	private NpcControl _parent;

	private float _runStateTime = 0;
	private float _pushSpeed;
	/// <summary>
	/// Set by ReloadState; once true the dash stops moving and CheckNextState waits for endAtkTime
	/// instead of endMoveTime.
	/// </summary>
	private bool _isHitOP;

	private SuperMoveData stateData;
    
	private Vector2 _atkDirection = Vector2.zero;

	public NPCSuperMoveState(NpcControl fighter)
	{
		_stateID = StateID.SuperMoveStateID;
		_parent = fighter;
	}

	public override void LoadData()
	{
		stateData = _parent.currentPowerData.superMoveData;
	}

	public override void EnterState()
	{
		// reset state Time
		_runStateTime = 0;
		_pushSpeed = stateData.spdMax;
		_atkDirection = _parent.GetAtkDirection();
		_isHitOP = false;
		_parent.animator.Play(AnimationIndex.eAnimationIndex.SUPER_ATK_DASH);
		_parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
		_parent.audioHandle.PlaySound(stateData.pushSound);
		SingletonMono<CameraFxHandle>.I.ShakeShort();
	}

	public override void ReloadState(ReloadStateParam reloadData)
	{
		// Restarting the timer makes endAtkTime count from the moment of contact, not from the
		// start of the dash.
		_isHitOP = true;
		_runStateTime = 0;
		_parent.ghostEffect.StopGhostFx();
		_parent.animator.Play(AnimationIndex.eAnimationIndex.SUPER_ATK);
		_parent.audioHandle.PlaySound(stateData.atkSound);
	}

	public override void ExcuseState()
	{
		if (!_isHitOP && _runStateTime < stateData.moveTime)
		{
			// move player
			Vector3 pushMoveStep = Time.deltaTime * _pushSpeed * _atkDirection;
			_parent.moveHandler.moveATK(pushMoveStep);
			// update push speed
			if (_pushSpeed > 0)
			{
				// Speed shrinks in proportion to itself each frame: with friction 2 at 0.02 s per
				// frame, 10 becomes 10 - 2*10*0.02 = 9.6.
				_pushSpeed -= stateData.friction * _pushSpeed * Time.deltaTime;
			}
			else
			{
				_pushSpeed = 0;
			}
		}
		else
		{
			_parent.ghostEffect.StopGhostFx();
		}
		_runStateTime += Time.deltaTime;
	}

	public override void CheckNextState()
	{
		if (_isHitOP)
		{
			if (_runStateTime > stateData.endAtkTime)
			{
				_parent.aiControl.StrongAtkThinging();
			}
		}
		else
		{
			if (_runStateTime > stateData.endMoveTime)
			{
				_parent.aiControl.EndCurrentTask();
			}
		}
	}

	public override void ExitState()
	{
		_parent.ghostEffect.StopGhostFx();
	}
}
