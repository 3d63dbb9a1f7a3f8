/*
 * Charges KI while the charge button is held, or first transforms when KI is already full and a
 * higher power level exists. EnterState picks one of three paths. At maximum level with full KI it
 * just idles. On a transform it spends 50 KI, raises the level and waits tranformTime. Otherwise
 * it waits waitTime. ExcuseState counts waitTime down, then starts the aura and fills KI until it
 * reaches maxKI.
 */
using UnityEngine;

public class PlayerChargeEnergyState : BasicState {
  private PlayerControl _parent;
  private bool isActiveCharge;
  private float waitTime;
  private bool isMaxKi;


  public PlayerChargeEnergyState(PlayerControl fighter)
  {
    _stateID = StateID.ChargeEnergyStateID;
    _parent = fighter;
  }

  public override void EnterState()
  {
    isMaxKi = false;
    if (_parent.KI >= _parent.currentPowerData.maxKI)
    {
      if (_parent.isMaxPowerLevel)
      {
        isMaxKi = true;
        this._parent.animator.Play(AnimationIndex.eAnimationIndex.IDLE, string.Empty);
      }
      else
      {
        _parent.KI = _parent.KI - 50;
        _parent.PowerUpLevel();
        _parent.effectSpam.ShowAuraTranform(true, _parent.currentPowerData.kiColor);
        _parent.animator.Play(AnimationIndex.eAnimationIndex.TRANSFORM, string.Empty);
        _parent.audioHandle.PlaySound(SoundIndex.TRANSFORM);
        waitTime = _parent.currentPowerData.chargeEnergyData.tranformTime;
        isActiveCharge = false;
      }
    }
    else
    {
      _parent.animator.Play(AnimationIndex.eAnimationIndex.CHARGE, string.Empty);
      waitTime = _parent.currentPowerData.chargeEnergyData.waitTime;
      isActiveCharge = false;
    }
  }

  public override void ExcuseState()
  {
    if (!isMaxKi)
    {
      // The switch happens on the first frame after waitTime drops below zero. The transform aura
      // is then swapped for the charge aura in the new level's kiColor.
      if (!isActiveCharge)
      {
        if (waitTime < 0)
        {
          isActiveCharge = true;
          SingletonMono<CameraFxHandle>.I.ShakeShort();

          _parent.animator.Play(AnimationIndex.eAnimationIndex.CHARGE, string.Empty);
          _parent.effectSpam.ShowAuraTranform(false, Color.white);
          _parent.effectSpam.ShowAura(true, _parent.moveHandler.isGrounded, _parent.currentPowerData.kiColor);
        }

        waitTime -= Time.deltaTime;
      }
      else
      {
        if (_parent.KI < _parent.currentPowerData.maxKI)
        {
          // KI grows by recoverySpd per second, so going from 40 to a maxKI of 100 at 20 per
          // second takes 3 s.
          _parent.KI += (Time.deltaTime * _parent.currentPowerData.chargeEnergyData.recoverySpd);
        }
        else
        {
          isMaxKi = true;
          _parent.effectSpam.ShowAura(false, true, Color.white);
          _parent.animator.Play(AnimationIndex.eAnimationIndex.IDLE, string.Empty);
        }
      }
    }

    _parent.UpdateFacingEnemy();
  }

  /// <summary>
  /// Counter, ultimate and super moves can interrupt at any time. Releasing charge leads to idle
  /// only once the wait has run out.
  /// </summary>
  public override void CheckNextState()
  {
    if (_parent.inputCtr.blockPress)
    {
      _parent.ChangeState(_parent.counterState);
    }
    else if (_parent.inputCtr.ki)
    {
      if (_parent.ultimateMoveState.CanEnterState())
      {
        _parent.ChangeState(_parent.ultimateMoveState);
      }
    }
    else if (_parent.inputCtr.attack)
    {
      _parent.ChangeState(_parent.superMoveState);
    }
    else if (!_parent.inputCtr.charge && waitTime < 0)
    {
      _parent.ChangeState(_parent.idleState);
    }
  }
  
  public override void ExitState()
  {
    _parent.effectSpam.ShowAuraTranform(false, Color.white);
    _parent.effectSpam.ShowAura(false, true, Color.white);
  }
}
