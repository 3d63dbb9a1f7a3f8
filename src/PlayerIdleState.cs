/*
 * Waits for input while turning to face the enemy each frame, then leaves through at most one
 * transition per check.
 */
using UnityEngine;

public class PlayerIdleState : BasicState
{
  private PlayerControl _parent;

  public PlayerIdleState(PlayerControl fighter)
  {
    _stateID = StateID.IdleStateID;
    _parent = fighter;
  }

  public override void LoadData()
  {
    ;
  }

  public override void EnterState()
  {
    _parent.animator.Play(AnimationIndex.eAnimationIndex.IDLE, string.Empty);
  }

  public override void ExcuseState()
  {
    _parent.UpdateFacingEnemy();
  }

  /// <summary>
  /// Inputs are tested in a fixed priority: block, charge, KI move, attack, movement, then
  /// teleport. A KI press whose move cannot be entered stops the lower inputs from being checked
  /// that frame.
  /// </summary>
  public override void CheckNextState()
  {
    if (_parent.inputCtr.blockHold)
    {
      _parent.ChangeState(_parent.blockState);
    }
    else if (_parent.inputCtr.charge)
    {
      _parent.ChangeState(_parent.chargeEnergyState);
    }
    else if (_parent.inputCtr.ki)
    {
      if (_parent.normalMoveState.CanEnterState())
      {
        _parent.ChangeState(_parent.normalMoveState);
      }
    }
    else if (_parent.inputCtr.attack)
    {
      // Attack always starts the combo at step 0.
      _parent.ChangeState(_parent.atkComboState[0]);
    }
    else if (_parent.inputCtr.moveX != 0 || _parent.inputCtr.moveY != 0)
    {
        _parent.ChangeState(_parent.moveState);
    }
    else if (_parent.inputCtr.teleport && _parent.dashState.CanEnterState())
    {
      _parent.ChangeState(_parent.dashState);
    }
  }

  public override void ExitState()
  {

  }
}
