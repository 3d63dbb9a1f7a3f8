/*
 * Runs one hit of the NPC's attack combo, picked by the comboIndex given at construction. LoadData
 * takes that index's AtkStateData from the current power data. EnterState resets timers and flags
 * and plays the matching animation, ghost trail and sound. Each frame ExcuseState lunges along the
 * attack direction with a speed that falls by friction, until contact or moveTime. CheckNextState
 * returns to idle after endTime and, once past changeTime, asks the AI control a single time what
 * follows; ExitState recovers KI if the hit landed.
 */
using UnityEngine;

public class NPCAtkComboState : BasicState
{
    AtkStateData stateData;
    int _comboIndex;
    NpcControl _parent;

    Vector2 _atkDirection = Vector2.zero;
    float _runStateTime;
    float _atkSpeed;
    public NPCAtkComboState(NpcControl fighter, int comboIndex)
    {
        _stateID = StateID.AtkComboStateID;
        _parent = fighter;
        _comboIndex = comboIndex;
    }

    public override void LoadData()
    {
        // stateData stays null until this runs, and EnterState and every per-frame method read it,
        // so LoadData must be called before the state is entered.
        stateData = _parent.currentPowerData.atkData[_comboIndex];
    }

    bool _isHitOP;
    bool _isHitBlock;

    bool isAiThinking;
    public override void EnterState()
    {
        // Cleared on every entry so the AI is consulted once per attack, not once per frame after
        // changeTime.
        isAiThinking = false;
        _runStateTime = 0;
        _atkSpeed = stateData.spdMax;
        _atkDirection = _parent.GetAtkDirection();
        _isHitOP = false;
        _isHitBlock = false;

        // Only indices 0 to 3 start an animation here; any other index still enters with stateData
        // but plays nothing.
        if (_comboIndex == 0)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.ATK_COMBO_0, _parent.currentPowerData.comboAttackList[0]);
        }
        else if (_comboIndex == 1)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.ATK_COMBO_1, _parent.currentPowerData.comboAttackList[1]);
        }
        else if (_comboIndex == 2)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.ATK_COMBO_2, _parent.currentPowerData.comboAttackList[2]);
        }
        else if (_comboIndex == 3)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.ATK_COMBO_3, _parent.currentPowerData.comboAttackList[3]);
        }

        _parent.UpdateFacingEnemy();
        _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
        _parent.audioHandle.PlaySound(stateData.atkSound);
    }

    public override void ReloadState(ReloadStateParam reloadData)
    {
        // Callers must pass an AtkReloadParam, because the cast result is used without a check.
        AtkReloadParam param = reloadData as AtkReloadParam;

        _isHitOP = param.isHitOP;
        _isHitBlock = param.isHitBlock;
        
    }

    public override void CheckNextState()
    {
        // The end check runs first, so on the frame the attack ends the AI is not also asked for a
        // follow-up.
        if (_runStateTime > stateData.endTime)
        {
            _parent.ChangeState(_parent.idleState);
            return;
        }

        if (_runStateTime > stateData.changeTime && !isAiThinking)
        {
            isAiThinking = true;
            _parent.aiControl.AtkComboThinking(_comboIndex, _isHitOP, _isHitBlock);
        }
    }

    public override void ExcuseState()
    {
        // The lunge stops as soon as a hit or block is reported, even before moveTime.
        if (!_isHitOP && !_isHitBlock && _runStateTime < stateData.moveTime)
        {
            Vector2 moveDir = (_atkDirection * _atkSpeed * Time.deltaTime);
            _parent.moveHandler.moveATK(moveDir);

            if (_atkSpeed > 0)
            {
                // Speed falls linearly by friction per second; for example, spdMax 300 and
                // friction 600 reach zero after 0.5 s.
                _atkSpeed = _atkSpeed - stateData.friction * Time.deltaTime;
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

        // Time advances after the movement, so the first frame moves with _runStateTime at 0.
        _runStateTime += Time.deltaTime;
    }

    public override void ExitState()
    {
        if (_isHitOP)
        {
            // KI is recovered only for a hit that reached the opponent and only while below the
            // power level's maxKI.
            if (_parent.KI < _parent.currentPowerData.maxKI)
            {
                _parent.RecoveryKI();
            }
        }

        _parent.ghostEffect.StopGhostFx();
    }

}
