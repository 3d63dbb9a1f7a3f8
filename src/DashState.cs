/*
 * Teleport dash attack. It may start only when the opponent currently allows dash attacks and the
 * player has enough ki, and entry deducts the ki cost. After waitTime, a single update moves the
 * player next to the opponent and turns them to face it. The state returns to idle after endTime.
 * LoadData must run first, because entry and CanEnterState read stateData.
 */
using UnityEngine;

public class DashState : ActionState
{
	private PlayerControl _parent;

	private DashStateData stateData;

	private float _runStateTime;

	private bool isAtk;

	public override void LoadData()
	{
		stateData = _parent.currentPowerData.dashStateData;
	}

	public override void EnterState()
	{
		_parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_FLY_REVERSE_1);
		_runStateTime = 0f;
		isAtk = false;
		_parent.audioHandle.PlaySound(SoundIndex.TELEPORT);
		_parent.KI -= stateData.kiCost;
	}

	public override void CheckNextState()
	{
		if (_runStateTime > stateData.endTime)
		{
			_parent.ChangeState(_parent.idleState);
		}
	}

	public override void ExcuseState()
	{
		_runStateTime += Time.deltaTime;
		// isAtk limits the teleport to one update per entry. Before waitTime, nothing moves.
		if (isAtk || !(_runStateTime > stateData.waitTime))
		{
			return;
		}
		// The target keeps the opponent's z. Only x and y get the offset from CalDashPosition.
		Vector3 position = _parent._oppenent._trans.position;
		Vector2 vector = _parent.moveHandler.CalDashPosition(position);
		position.x += vector.x;
		position.y += vector.y;
		_parent._trans.position = position;
		_parent.UpdateFacingEnemy();
		// The forward hit animation plays only when the offset is mostly horizontal and its x
		// passes the threshold.
		if (Mathf.Abs(vector.x) > Mathf.Abs(vector.y) && vector.x > -490f)
		{
			_parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_FORWARD_0);
		}
		isAtk = true;
	}

	public override bool CanEnterState()
	{
		// canBeDashAtk is set by the opponent's own states, for example the knockback and
		// ultimate-move states.
		if (!_parent._oppenent.canBeDashAtk || _parent.KI < stateData.kiCost)
		{
			return false;
		}
		return true;
	}
}
