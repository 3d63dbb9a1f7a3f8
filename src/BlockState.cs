/*
 * Shows the block pose. Entry plays a sound and the block animation, and the state returns to idle
 * as soon as the block input is no longer held.
 */
using UnityEngine;

public class BlockState : ActionState
{
	private PlayerControl _parent;

	public override void CheckNextState()
	{
		if (!_parent.inputCtr.blockHold)
		{
			_parent.ChangeState(_parent.idleState);
		}
	}

	/// <summary>
	/// A reload only turns the player toward the opponent again. It leaves the block animation
	/// running.
	/// </summary>
	public override void ReloadState(ReloadStateParam reloadData = null)
	{
		_parent.ForceFacingEnemy();
	}

	public override void EnterState()
	{
		_parent.audioHandle.PlaySound(SoundIndex.JUMP);
		_parent.animator.Play(AnimationIndex.eAnimationIndex.BLOCK);
	}

	public override void ExitState()
	{
	}
}
