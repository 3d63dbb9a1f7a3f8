/*
 * Plays a heavy knockback on the NPC. The caller sets hitData, then entering or reloading faces
 * the enemy, plays HIT_HARD, starts the ghost trail and marks the NPC open to dash attacks. It
 * also pushes the NPC away from the opponent at pushForce, and only entry stops the AI's current
 * task. During moveTime each frame bounces off walls and ceiling, stops sideways motion on landing
 * with the dead pose and smash, and slows proportionally. CheckNextState switches to the dead
 * state or, after stunTime, ends the AI's task.
 */
using UnityEngine;

public class NPCHitHardState : BasicState
{
    NpcControl _parent;

    /// <summary>
    /// Must be assigned before EnterState or ReloadState, since both read pushForce from it.
    /// </summary>
    public HitData hitData;
    public Vector2 hitDirection;

    float _runStateTime;
    float _hitSpeed;
    public NPCHitHardState(NpcControl fighter)
    {
        _stateID = StateID.HitHardStateID;
        _parent = fighter;
    }

    public override void EnterState()
    {
        _parent.canBeDashAtk = true;
        _parent.ForceFacingEnemy();
        _parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_HARD, string.Empty);
        // Sorting order 0 is kept for the whole hit and set back to 1 in ExitState.
        _parent.ghostEffect.SetSprSortingOrder(0);
        _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);

        _hitSpeed = hitData.pushForce;
        _runStateTime = 0;
        // Negating the opponent direction pushes the NPC away from the opponent.
        hitDirection = ((_parent.GetOpDirection()) * -1);

        _parent.aiControl.ForceStopTask();
    }

    /// <summary>
    /// A fresh hit while already in this state restarts the push and timer without stopping the AI
    /// task again; reloadData is not used.
    /// </summary>
    public override void ReloadState(ReloadStateParam reloadData = null)
    {
        _parent.canBeDashAtk = true;
        _parent.ForceFacingEnemy();
        _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);

        _parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_HARD, string.Empty);
        _parent.UpdateFacingEnemy();

        hitDirection = ((_parent.GetOpDirection()) * -1);

        _hitSpeed = hitData.pushForce;
        _runStateTime = 0;
    }

    public override void ExcuseState()
    {
        if (_runStateTime < hitData.moveTime)
        {
            if (_parent.moveHandler.hitWall)
            {
                // Touching a wall mirrors the horizontal direction, so the body bounces off it.
                hitDirection.x = -hitDirection.x;
            }

            if (_parent.moveHandler.hitSky)
            {
                hitDirection.y = -hitDirection.y;
            }


            // On landing, only the horizontal push is zeroed, and the NPC stops being open to dash
            // attacks.
            if (_parent.moveHandler.becameGroundedThisFrame)
            {
                //----- Hit Ground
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
                // The slowdown is proportional to speed: pushForce 800, friction 5 and a 0.02 s
                // frame give 800 × (1 − 0.1) = 720.
                _hitSpeed = _hitSpeed - (hitData.friction * _hitSpeed) * Time.deltaTime;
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
        // Death is checked first, so a fatal hit never waits out the stun.
        if (_parent.isDead)
        {
            _parent.ChangeState(_parent.deadState);
            return;
        }

        if (_runStateTime > hitData.stunTime)
        {
            // Called every frame after stunTime; this state does not leave by itself.
            _parent.aiControl.EndCurrentTask();
        }
    }

    public override void ExitState()
    {
        // Clears the dash flag and restores sorting order so later states start clean.
        _parent.canBeDashAtk = false;
        _parent.ghostEffect.StopGhostFx();
        _parent.ghostEffect.SetSprSortingOrder(1);
    }
}
