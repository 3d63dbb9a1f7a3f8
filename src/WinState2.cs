/*
 * Shows an NPC's win. Entry clears the GameManager's isWin flag, stops the NPC facing its opponent
 * and plays the win animation if it is grounded. An airborne NPC instead falls under gravity on
 * each update and plays the win animation on the frame it lands.
 */
using Spine.Unity;
using UnityEngine;

public class WinState2 : ActionState
{
	private NpcControl _parent;

	private float gravity = 45.8f;

	private Vector2 _velocity;

	public override void EnterState()
	{
		SingletonMono<GameManager>.I.isWin = false;
		_parent.StopFacingEnemy();
		if (_parent.moveHandler.isGrounded)
		{
			_parent.animator.Play(AnimationIndex.eAnimationIndex.WIN);
		}
	}

	public override void ExcuseState()
	{
		if (!_parent.moveHandler.isGrounded)
		{
			_velocity.y -= gravity * Time.deltaTime;
			_parent.moveHandler.move(_velocity * Time.deltaTime);
			// Reading the velocity back from the move handler makes the next frame continue from
			// the velocity the handler reports after this move.
			_velocity = _parent.moveHandler.velocity;
			if (_parent.moveHandler.becameGroundedThisFrame)
			{
				_parent.animator.Play(AnimationIndex.eAnimationIndex.WIN);
			}
		}
	}
}
