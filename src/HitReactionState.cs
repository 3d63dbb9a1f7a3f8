/*
 * Plays a hit reaction. hitData and hitDirection are public and must be set before entry, because
 * EnterState reads hitData at once. Each update pushes the player along hitDirection until
 * moveTime, while the speed decays. Entry lowers the sprite sorting order and exit restores it,
 * and the state leaves only for the dead state.
 */
using UnityEngine;

public class HitReactionState : ActionState
{
	private PlayerControl _parent;

	public HitData hitData;

	public Vector2 hitDirection;

	private float _runStateTime;

	private float _hitSpeed;

	public override void EnterState()
	{
		_parent.ghostEffect.SetSprSortingOrder(0);
		_parent.ForceFacingEnemy();
		// The back and front move animations are used only for vertical hits, on entry and on
		// reload respectively.
		if (hitData.hitDirection == HitDirection.Vertical)
		{
			_parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_BACK);
		}
	}

	public override void ExcuseState()
	{
		if (_runStateTime < hitData.moveTime)
		{
			_parent.moveHandler.move(hitDirection * _hitSpeed * Time.deltaTime);
		}
		if (_hitSpeed > -900f)
		{
			// The decay is proportional to the current speed. For example, friction 2, speed 10
			// and a 0.1 second frame give 10 − 2·10·0.1 = 8.
			_hitSpeed -= hitData.friction * _hitSpeed * Time.deltaTime;
		}
		_runStateTime += Time.deltaTime;
	}

	public override void ReloadState(ReloadStateParam reloadData = null)
	{
		_parent.ForceFacingEnemy();
		if (hitData.hitDirection == HitDirection.Vertical)
		{
			_parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_FRONT);
		}
	}

	public override void CheckNextState()
	{
		if (_parent.isDead)
		{
			_parent.ChangeState(_parent.deadState);
		}
	}

	public override void ExitState()
	{
		_parent.ghostEffect.SetSprSortingOrder(2);
	}
}
