/*
 * Handles a light hit stun. The player faces the opponent, plays a vertical or horizontal hit
 * animation from hitData, and slides straight away from the opponent with no wall bounce.
 * ReloadState restarts the slide and stun when the player is hit again during the state. After
 * stunTime the player goes to idle, or to the dead state if the player has died.
 */
using UnityEngine;

public class PlayerHitNormalState : BasicState
{
  private PlayerControl _parent;
  public HitData hitData;
  public Vector2 hitDirection;
  private float _runStateTime;
  private float _hitSpeed;

  public PlayerHitNormalState(PlayerControl fighter)
  {
    _stateID = StateID.HitNormalStateID;
    _parent = fighter;
  }

  public override void EnterState()
  {
    // The sprite is drawn at order 0 while stunned, and ExitState puts it back to 2.
    _parent.ghostEffect.SetSprSortingOrder(0);
    _parent.ForceFacingEnemy();

    if (hitData.hitDirection == HitDirection.Vertical)
    {
      _parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_NORMAL_0, string.Empty);
    }
    else if(hitData.hitDirection == HitDirection.Horizontal)
    {
      _parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_NORMAL_1, string.Empty);
    }

    hitDirection = (Vector2)(_parent.GetOpDirection() * -1);
    _hitSpeed = hitData.pushForce;
    _runStateTime = 0f;
  }

  public override void ExcuseState()
  {
    // Movement stops after moveTime while the timer keeps running toward stunTime. Speed shrinks
    // in proportion to itself each frame.
    if (_runStateTime < hitData.moveTime)
    {
      _parent.moveHandler.move(hitDirection * _hitSpeed * Time.deltaTime);
      if (_hitSpeed > 0)
      {
        _hitSpeed -= hitData.friction * _hitSpeed * Time.deltaTime;
      }
      else
      {
        _hitSpeed = 0;
      }
    }

    _runStateTime += Time.deltaTime;
  }

  public override void ReloadState(ReloadStateParam reloadData = null)
  {
    _parent.ForceFacingEnemy();

    if (hitData.hitDirection == HitDirection.Vertical)
    {
      _parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_NORMAL_0, string.Empty);
    }
    else if (hitData.hitDirection == HitDirection.Horizontal)
    {
      _parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_NORMAL_1, string.Empty);
    }

    hitDirection = (Vector2)(_parent.GetOpDirection() * -1);
    _hitSpeed = hitData.pushForce;
    _runStateTime = 0f;
  }

  public override void CheckNextState()
  {
    // Death is checked first so a fatal hit never falls back to idle.
    if (_parent.isDead)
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
    _parent.ghostEffect.SetSprSortingOrder(2);
  }
}
