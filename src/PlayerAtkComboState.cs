/*
 * Runs one hit of a four-step melee combo, chosen by comboIndex 0 to 3, and reads its timing,
 * speed and sound from the current power level's atkData. LoadData must fill stateData before
 * EnterState runs, because EnterState uses it to reset the timers, aim the lunge and start the
 * animation, ghost trail and sound. Each frame ExcuseState slides the player along the attack
 * direction, and CheckNextState opens a chain window after changeTime and gives back control after
 * endTime. ReloadState records hit results, and ExitState uses them to grant KI.
 */
using UnityEngine;

public class PlayerAtkComboState : BasicState
{
  private Vector2 _atkDirection = Vector2.zero;
  private int _comboIndex;
  private PlayerControl _parent;
  private float _runStateTime;
  private AtkStateData stateData;
  private float _atkSpeed;
  private bool _isHitOP;
  private bool _isHitBlock;

  public PlayerAtkComboState(PlayerControl fighter,int comboIndex)
  {
    _stateID = StateID.AtkComboStateID;
    _parent = fighter;
    _comboIndex = comboIndex;
  }

  public override void LoadData()
  {
    stateData = _parent.currentPowerData.atkData[_comboIndex];
  }

  public override void ExcuseState()
  {
    // The lunge runs only while nothing has been struck or blocked and moveTime has not passed.
    // Speed falls linearly, so spdMax 600 with friction 1200 stops after about 0.5 s.
    if (!_isHitOP && !_isHitBlock && _runStateTime < stateData.moveTime)
    {
      Vector2 distance = _atkDirection * _atkSpeed * Time.deltaTime;
      _parent.moveHandler.moveATK(distance);

      if (_atkSpeed > 0)
      {
        _atkSpeed -= stateData.friction * Time.deltaTime;
      }
      else
      {
        _atkSpeed = 0;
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
    // endTime is checked before changeTime, so an attack pressed this late no longer chains. The
    // player goes to move or idle depending on stick input.
    if (_runStateTime > stateData.endTime)
    {
      if (_parent.inputCtr.moveX != 0 || _parent.inputCtr.moveY != 0)
      {
        _parent.ChangeState(_parent.moveState);
      }
      else
      {
        _parent.ChangeState(_parent.idleState);
      }
    }
    else if (_runStateTime > stateData.changeTime)
    {
      // Steps 0 to 2 chain to the next step when attack is pressed. The last step can instead
      // cancel into block, charge or the KI move, checked in that order.
      if (_comboIndex < 3)
      {
        if (_parent.inputCtr.attack)
        {
          _parent.ChangeState(_parent.atkComboState[_comboIndex + 1]);
        }
      }
      else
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
      }
    }
  }

  public override void EnterState()
  {
    _runStateTime = 0;
    _atkSpeed = stateData.spdMax;
    _atkDirection = (Vector2)_parent.GetAtkDirection();
    _isHitOP = false;
    _isHitBlock = false;

    if(_comboIndex == 0)
      _parent.animator.Play(AnimationIndex.eAnimationIndex.ATK_COMBO_0, _parent.currentPowerData.comboAttackList[0]);
    else if (_comboIndex == 1)
      _parent.animator.Play(AnimationIndex.eAnimationIndex.ATK_COMBO_1, _parent.currentPowerData.comboAttackList[1]);
    else if (_comboIndex == 2)
      _parent.animator.Play(AnimationIndex.eAnimationIndex.ATK_COMBO_2, _parent.currentPowerData.comboAttackList[2]);
    else if (_comboIndex == 3)
      _parent.animator.Play(AnimationIndex.eAnimationIndex.ATK_COMBO_3, _parent.currentPowerData.comboAttackList[3]);

    _parent.UpdateFacingEnemy();
    _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
    _parent.audioHandle.PlaySound(stateData.atkSound);
  }

  public override void ReloadState(ReloadStateParam reloadData)
  {
    AtkReloadParam atkReloadData = reloadData as AtkReloadParam;
    _isHitOP = atkReloadData.isHitOP;
    _isHitBlock = atkReloadData.isHitBlock;
  }

  public override void ExitState()
  {
    if (_isHitOP && (_parent.KI < _parent.currentPowerData.maxKI))
    {
      _parent.RecoveryKI();
    }

    _parent.ghostEffect.StopGhostFx();
  }
}
