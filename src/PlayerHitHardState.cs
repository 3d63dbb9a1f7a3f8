/*
 * Handles a heavy knockback. The player is pushed away from the opponent with hitData.pushForce,
 * rebounds off walls and ceiling, and stays open to the opponent's dash attack until landing or
 * leaving. hitData must be assigned before EnterState or ReloadState, and ReloadState restarts the
 * knockback and stun when the player is hit again. After stunTime the player returns to idle, or
 * goes to the dead state if the player has died.
 */
using UnityEngine;

public class PlayerHitHardState : BasicState
{
  private PlayerControl _parent;
  public HitData hitData;
  public Vector2 hitDirection;

  private float _runStateTime;
  
  private float _hitSpeed;

  public PlayerHitHardState(PlayerControl fighter)
  {
    _stateID = StateID.HitHardStateID;
    _parent = fighter;
  }

  public override void EnterState()
  {
    _parent.canBeDashAtk = true;
    _parent.ForceFacingEnemy();
    _parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_HARD, string.Empty);
    _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
    _parent.ghostEffect.SetSprSortingOrder(0);

    _hitSpeed = hitData.pushForce;
    _runStateTime = 0f;
    hitDirection = (Vector2)(_parent.GetOpDirection() * -1);       
  }

  public override void ReloadState(ReloadStateParam reloadData = null)
  {
    _parent.canBeDashAtk = true;
    _parent.ForceFacingEnemy();
    _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
    _parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_HARD, string.Empty);
    _parent.UpdateFacingEnemy();

    hitDirection = (Vector2)(_parent.GetOpDirection() * -1);
    _hitSpeed = hitData.pushForce;
    _runStateTime = 0;
  }

  public override void ExcuseState()
  {
    if (_runStateTime < hitData.moveTime)
    {
      if ((_parent.moveHandler.hitWall))
      {
        hitDirection.x = -hitDirection.x;
      }

      if ((_parent.moveHandler.hitSky))
      {
        hitDirection.y = -hitDirection.y;
      }

      // Touching ground stops horizontal travel, plays the downed pose and closes the dash-attack
      // window.
      if (_parent.moveHandler.becameGroundedThisFrame)
      {
        hitDirection.x = 0;
        _parent.animator.Play(AnimationIndex.eAnimationIndex.DEAD, string.Empty);
        _parent.effectSpam.SpawnGroundSmashFX();
        _parent.UpdateFacingEnemy();
        _parent.canBeDashAtk = false;
        _parent.audioHandle.PlaySound(SoundIndex.GROUND_SMASH);
      }

      _parent.moveHandler.move(hitDirection * _hitSpeed * Time.deltaTime);

      if (_hitSpeed > 0)
      {
        // Speed drops in proportion to itself, so it decays geometrically. With friction 5 and
        // 0.02 s frames it is scaled by 0.9 each frame: 400, then 360, then 324.
        _hitSpeed -= hitData.friction * _hitSpeed * Time.deltaTime;
      }
      else
      {
        _hitSpeed = 0;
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
    if(_parent.isDead)
    {
      _parent.ChangeState(_parent.deadState);
    }
    else if (_runStateTime > hitData.stunTime)
    {
      _parent.ChangeState(_parent.idleState);
    }
  }

  public override void ExitState()
  {
    // Restores the flag and sort order set on entry, so later states are not dash-attackable and
    // draw at order 2.
    _parent.canBeDashAtk = false;
    _parent.ghostEffect.StopGhostFx();
    _parent.ghostEffect.SetSprSortingOrder(2);
  }
}
