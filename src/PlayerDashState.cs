/*
 * Teleports the player next to the opponent for a dash attack, costing kiCost KI on each use.
 * After waitTime the player is placed at the opponent's position plus the offset from
 * CalDashPosition, and the attack animation is chosen from that offset. CanEnterState needs enough
 * KI and an opponent flagged canBeDashAtk, a flag the hard-hit state sets while its owner is
 * knocked back.
 */
using UnityEngine;

public class PlayerDashState : BasicState
{
  private PlayerControl _parent;
  private DashStateData stateData;
  private float _runStateTime;
  private bool isAtk;
  
  public PlayerDashState(PlayerControl fighter)
  {
    _stateID = StateID.DashStateID;
    _parent = fighter;
  }

  public override void LoadData()
  {
    stateData = _parent.currentPowerData.dashStateData;
  }

  public override void EnterState()
  {
    _parent.animator.Play(AnimationIndex.eAnimationIndex.TELEPORT, string.Empty);
    _runStateTime = 0;
    isAtk = false;
    _parent.audioHandle.PlaySound(SoundIndex.TELEPORT);
    _parent.KI -= stateData.kiCost;
  }

  public override void ExcuseState()
  {
    if (!isAtk && _runStateTime > stateData.waitTime)
    {
      Vector3 teleportPos = _parent._oppenent._trans.position;
      Vector2 distanceOffset = _parent.moveHandler.CalDashPosition(teleportPos);
      teleportPos.x += distanceOffset.x;
      teleportPos.y += distanceOffset.y;
      _parent._trans.position = teleportPos;
      _parent.UpdateFacingEnemy();

      // The larger axis of the offset picks the animation. For example, an offset of (-80, 20)
      // gives TELEPORT_ATK_FORWARD.
      if (Mathf.Abs(distanceOffset.x) > Mathf.Abs(distanceOffset.y))
      {
        if (distanceOffset.x > 0)
        {
          _parent.animator.Play(AnimationIndex.eAnimationIndex.TELEPORT_ATK_BACK, string.Empty);
        }
        else
        {
          _parent.animator.Play(AnimationIndex.eAnimationIndex.TELEPORT_ATK_FORWARD, string.Empty);
        }
      }
      else
      {
        if (distanceOffset.y > 0)
        {
          _parent.animator.Play(AnimationIndex.eAnimationIndex.TELEPORT_ATK_DOWN, string.Empty);
        }
        else
        {
          _parent.animator.Play(AnimationIndex.eAnimationIndex.TELEPORT_ATK_UP, string.Empty);
        }
      }

      isAtk = true;
    }

    _runStateTime += Time.deltaTime;
  }

  public override void CheckNextState()
  {
    if (_runStateTime > stateData.endTime)
    {
      _parent.ChangeState(_parent.idleState);
    }
    else if (_runStateTime > stateData.changeTime && _parent.inputCtr.teleport && CanEnterState())
    {
      _parent.animator.Play(AnimationIndex.eAnimationIndex.TELEPORT, string.Empty);
      _runStateTime = 0;
      isAtk = false;
      _parent.audioHandle.PlaySound(SoundIndex.TELEPORT);
      _parent.KI -= stateData.kiCost;
    }
  }

  /// <summary>
  /// Both conditions must hold: KI at least kiCost and an opponent open to dash attacks.
  /// </summary>
  public override bool CanEnterState()
  {
    if (_parent._oppenent.canBeDashAtk && _parent.KI >= stateData.kiCost)
    {
      return true;
    }
    else
    {
      return false;
    }
  }
}
