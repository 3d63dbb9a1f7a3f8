/*
 * Victory fight state. Entering marks the game as won, stores the player's HP and plays the win
 * animation if the player is grounded. While the player is airborne, a gravity of 500 per second
 * squared pulls them down, and the win animation starts on the frame they land.
 */
using Spine;
using UnityEngine;

public class WinState : IFightState
{
	private PlayerControl _parent;

	private float gravity = 500f;

	private Vector2 _velocity;

	public override void EnterState()
	{
		SingletonMono<GameManager>.I.isWin = true;
		SingletonMono<GameManager>.I.currentHP = _parent.HP;
		_parent.StopFacingEnemy();
		if (_parent.moveHandler.isGrounded)
		{
			_parent.animator.Play(AnimationIndex.eAnimationIndex.WIN, string.Empty);
		}
	}

	public override void ExcuseState()
	{
		if (!_parent.moveHandler.isGrounded)
		{
			_velocity.y -= gravity * Time.deltaTime;
			_parent.moveHandler.move(_velocity * Time.deltaTime);
			_velocity = _parent.moveHandler.velocity;
			if (_parent.moveHandler.becameGroundedThisFrame)
			{
				_parent.animator.Play(AnimationIndex.eAnimationIndex.WIN, string.Empty);
			}
		}
	}
}
