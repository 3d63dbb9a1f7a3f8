/*
 * Plays the idle animation on entry. Each update keeps the player turned toward the opponent, and
 * the state hands over to blocking while block is held.
 */
using UnityEngine;

public class IdleState : ActionState
{
	private PlayerControl _parent;

	public override void LoadData()
	{
	}

	public override void EnterState()
	{
		_parent.animator.Play(AnimationIndex.eAnimationIndex.IDLE);
	}

	public override void ExcuseState()
	{
		_parent.UpdateFacingEnemy();
	}

	public override void CheckNextState()
	{
		if (_parent.inputCtr.blockHold)
		{
			_parent.ChangeState(_parent.blockState);
		}
	}

	public override void ExitState()
	{
	}
}
