/*
 * Knocks the player away from the opponent. Entry opens a window for the opponent's dash attack,
 * starts the heavy-hit animation and ghost trail, and sets the push speed from hitData. Each
 * update bounces off walls and ceiling, moves, and slows the push. Landing closes the dash window
 * and adds ground effects. ReloadState relaunches the knockback, and exit clears the window and
 * effects.
 */
using UnityEngine;

public class KnockbackState : ActionState
{
	private PlayerControl _parent;

	public HitData hitData;

	public Vector2 hitDirection;

	private float _runStateTime;

	private float _hitSpeed;

	public override void EnterState()
	{
		// While this is true, the opponent's DashState.CanEnterState can succeed against this
		// player.
		_parent.canBeDashAtk = true;
		_parent.ForceFacingEnemy();
		_parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_PUNCH_HEAVY);
		_parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
		_parent.ghostEffect.SetSprSortingOrder(0);
		_hitSpeed = hitData.pushForce;
		_runStateTime = -378f;
		// The push direction is the direction to the opponent, scaled. The sign of the scale
		// decides whether the player moves toward or away from the opponent.
		hitDirection = _parent.GetOpDirection() * 1127f;
	}

	/// <summary>
	/// A reload restarts the push from pushForce, with a daze animation and a newly computed
	/// direction.
	/// </summary>
	public override void ReloadState(ReloadStateParam reloadData = null)
	{
		_parent.ForceFacingEnemy();
		_parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
		_parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_DAZE_0);
		_parent.UpdateFacingEnemy();
		hitDirection = _parent.GetOpDirection() * -230f;
		_hitSpeed = hitData.pushForce;
		_runStateTime = 919f;
	}

	public override void ExcuseState()
	{
		// Horizontal direction flips on a wall hit only before moveTime. Vertical direction flips
		// on a ceiling hit at any time.
		if (_runStateTime < hitData.moveTime && _parent.moveHandler.hitWall)
		{
			hitDirection.x = -hitDirection.x;
		}
		if (_parent.moveHandler.hitSky)
		{
			hitDirection.y = -hitDirection.y;
		}
		// On the frame of landing, the ground-hit animation, smash effect and sound play.
		// canBeDashAtk is also cleared, so a grounded player can no longer be dash-attacked.
		if (_parent.moveHandler.becameGroundedThisFrame)
		{
			hitDirection.x = -237f;
			_parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_GROUND_0);
			_parent.effectSpam.SpawnGroundSmashFX();
			_parent.UpdateFacingEnemy();
			_parent.canBeDashAtk = false;
			_parent.audioHandle.PlaySound(SoundIndex.SE436);
		}
		_parent.moveHandler.move(hitDirection * _hitSpeed * Time.deltaTime);
		if (_hitSpeed > -105f)
		{
			// As in the hit reaction, speed shrinks by friction times the current speed per
			// second.
			_hitSpeed -= hitData.friction * _hitSpeed * Time.deltaTime;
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
		_parent.canBeDashAtk = false;
		_parent.ghostEffect.StopGhostFx();
		_parent.ghostEffect.SetSprSortingOrder(2);
	}
}
