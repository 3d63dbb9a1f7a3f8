/*
 * Drives a player's dash attack. Entering it starts a dash along the attack direction, with a
 * ghost trail, a sound and a camera shake. Each ExcuseState frame then moves the player while the
 * speed decays by friction. A ReloadState call switches to the hit phase: it stops the dash,
 * restarts the timer and plays the attack animation and sound. CheckNextState returns to idle
 * after endAtkTime in the hit phase, or after endMoveTime otherwise.
 */
using UnityEngine;

public class PlayerSuperMoveState : BasicState
{
    private PlayerControl _parent;
    public PlayerSuperMoveState(PlayerControl fighter)
    {
        _stateID = StateID.SuperMoveStateID;
        _parent = fighter;
    }

    private Vector2 _atkDirection = Vector2.zero;
    private float _runStateTime;
    private float _pushSpeed;
    private bool _isHitOP;
    private SuperMoveData stateData;
    public override void LoadData()
    {
        stateData = _parent.currentPowerData.superMoveData;
    }

    public override void EnterState()
    {
        _runStateTime = 0;
        _pushSpeed = stateData.spdMax;
        _atkDirection = _parent.GetAtkDirection();
        _isHitOP = false;
        _parent.animator.Play(AnimationIndex.eAnimationIndex.SUPER_ATK_DASH, string.Empty);
        _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
        _parent.audioHandle.PlaySound(stateData.pushSound);
        SingletonMono<CameraFxHandle>.I.ShakeShort();
    }

    public override void ExcuseState()
    {
        // Movement runs only in the dash phase and only until moveTime; after that the ghost trail
        // is stopped on every frame.
        if (!_isHitOP && _runStateTime < stateData.moveTime)
        {
            Vector2 speed = _atkDirection * _pushSpeed * Time.deltaTime;
            _parent.moveHandler.moveATK(speed);
            if (_pushSpeed > 0)
            {
                // Speed shrinks in proportion to itself: with spdMax 100, friction 2 and a 0.02 s
                // frame, the speed becomes 100 - 4 = 96.
                _pushSpeed -= stateData.friction * _pushSpeed * Time.deltaTime;
            }
            else
            {
                _pushSpeed = 0;
            }
        }
        else
        {
            _parent.ghostEffect.StopGhostFx();
        }

        // The timer advances in both phases, so once ReloadState resets it, endAtkTime counts from
        // the hit.
        _runStateTime = _runStateTime + Time.deltaTime;
    }

    public override void ReloadState(ReloadStateParam reloadData)
    {
        _isHitOP = true;
        _runStateTime = 0f;
        _parent.ghostEffect.StopGhostFx();
        _parent.animator.Play(AnimationIndex.eAnimationIndex.SUPER_ATK, string.Empty);
        _parent.audioHandle.PlaySound(stateData.atkSound);
    }

    public override void CheckNextState()
    {
        if (_isHitOP)
        {
            if (_runStateTime > stateData.endAtkTime)
            {
                _parent.ChangeState(_parent.idleState);
            }
        }
        else if (_runStateTime > stateData.endMoveTime)
        {
            _parent.ChangeState(_parent.idleState);
        }
    }

    public override void ExitState()
    {
        _parent.ghostEffect.StopGhostFx();
    }
}
