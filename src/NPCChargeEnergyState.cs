/*
 * Handles KI charging and transformation. On entry with full KI, a fighter at max power level just
 * idles, flagged as max; otherwise it pays 50 KI, powers up and plays the transform animation,
 * aura and sound. Below full KI it starts the charge animation. In both cases ExcuseState counts
 * down a wait time, then switches to the charge aura and raises KI by recoverySpd per second until
 * maxKI. CheckNextState hands the max flag to the AI control every frame, and ExitState hides both
 * auras.
 */
using UnityEngine;

public class NPCChargeEnergyState : BasicState
{
    NpcControl _parent;
    bool isActiveCharge;
    float waitTime;

    bool isMaxKi;

    public NPCChargeEnergyState(NpcControl fighter)
    {
        _stateID = StateID.ChargeEnergyStateID;
        _parent = fighter;
    }

    public override void EnterState()
    {
        isMaxKi = false;

        // Full KI leads to a transformation rather than more charging.
        if (_parent.KI >= _parent.currentPowerData.maxKI)
        {            
            if (_parent.isMaxPowerLevel)
            {
                isMaxKi = true;
                _parent.animator.Play(AnimationIndex.eAnimationIndex.IDLE, string.Empty);
                return;
            }

            _parent.KI -= 50;
            _parent.PowerUpLevel();

            _parent.effectSpam.ShowAuraTranform(true, _parent.currentPowerData.kiColor);
            _parent.animator.Play(AnimationIndex.eAnimationIndex.TRANSFORM, string.Empty);
            _parent.audioHandle.PlaySound(SoundIndex.TRANSFORM);


            waitTime = _parent.currentPowerData.chargeEnergyData.tranformTime;
            // Both branches leave charging inactive, so ExcuseState first runs the countdown.
            isActiveCharge = false;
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
            if (!isActiveCharge)
            {
                // The test comes before the decrement, so a waitTime of 0 activates charging on
                // the second frame.
                if (waitTime < 0)
                {
                    isActiveCharge = true;
                    CameraFxHandle.I.ShakeShort();
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.CHARGE, string.Empty);
                    // Swaps the transform aura for the normal charge aura, using the ground state
                    // for its look.
                    _parent.effectSpam.ShowAuraTranform(false, Color.white);
                    _parent.effectSpam.ShowAura(true, _parent.moveHandler.isGrounded, _parent.currentPowerData.kiColor);
                }
                waitTime -= Time.deltaTime;
            }
            else
            {
                if (_parent.KI < _parent.currentPowerData.maxKI)
                {
                    // KI grows with time; with recoverySpd 20, going from 60 to a maxKI of 100
                    // takes about 2 s.
                    _parent.KI += Time.deltaTime * _parent.currentPowerData.chargeEnergyData.recoverySpd;
                }
                else
                {
                    isMaxKi = true;                    
                    _parent.effectSpam.ShowAura(false, true, Color.white);
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.IDLE, string.Empty);
                }

            }
        }
        // Facing updates every frame, even after KI is full.
        _parent.UpdateFacingEnemy();

    }
    public override void CheckNextState()
    {
        // The state never leaves by itself; the AI decides each frame, told whether KI is maxed.
        _parent.aiControl.ChargeEnergyStateThinking(isMaxKi);
    }

    public override void ExitState()
    {
        // Both auras are hidden here, so an interrupted charge or transform leaves neither
        // showing.
        _parent.effectSpam.ShowAuraTranform(false, Color.white);
        _parent.effectSpam.ShowAura(false, true, Color.white);
    }
}
