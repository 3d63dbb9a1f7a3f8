/*
 * Plays a normal, lighter hit on the NPC. The caller sets hitData, and entering or reloading faces
 * the enemy, picks the animation from the hit direction and pushes the NPC away from the opponent
 * at pushForce. Only entry stops the AI's current task. Each frame within moveTime the NPC moves
 * and slows in proportion to its speed. CheckNextState switches to the dead state or, after
 * stunTime, ends the AI task, and ExitState restores the sprite sorting order.
 */
using UnityEngine;

public class NPCHitNormalState : BasicState
{
    NpcControl _parent;
    public HitData hitData;
    public Vector2 hitDirection;

    float _runStateTime;
    float _hitSpeed;

    public NPCHitNormalState(NpcControl fighter)
    {
        _stateID = StateID.HitNormalStateID;
        _parent = fighter;
    }

    public override void EnterState()
    {
        _parent.ForceFacingEnemy();

        // Vertical plays HIT_NORMAL_0 and Horizontal plays HIT_NORMAL_1; any other value plays no
        // new animation.
        if (hitData.hitDirection == HitDirection.Vertical)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_NORMAL_0, string.Empty);
        }
        else if (hitData.hitDirection == HitDirection.Horizontal)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_NORMAL_1, string.Empty);
        }




        // Negating the opponent direction pushes the NPC away from the opponent.
        hitDirection = ((_parent.GetOpDirection()) * -1);
        _hitSpeed = hitData.pushForce;
        _runStateTime = 0;

        _parent.ghostEffect.SetSprSortingOrder(0);

        // Only entry stops the AI task; a repeat hit through ReloadState only restarts the push
        // and timer.
        _parent.aiControl.ForceStopTask();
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

        hitDirection = ((_parent.GetOpDirection()) * -1);
        _hitSpeed = hitData.pushForce;
        _runStateTime = 0;
    }

    public override void ExcuseState()
    {
        // After moveTime the NPC stops moving, but the timer keeps running toward stunTime.
        if (_runStateTime < hitData.moveTime)
        {
            _parent.moveHandler.move(hitDirection * _hitSpeed * Time.deltaTime);

            if (_hitSpeed > 0)
            {
                // Proportional slowdown: pushForce 400, friction 10 and a 0.02 s frame give 400 ×
                // 0.8 = 320.
                _hitSpeed = _hitSpeed - (hitData.friction * _hitSpeed) * Time.deltaTime;
            }
            else
            {
                _hitSpeed = 0;
            }
        }

        _runStateTime += Time.deltaTime;
    }

    public override void CheckNextState()
    {
        // A fatal hit goes to the dead state before the stun is waited out.
        if (_parent.isDead)
        {
            _parent.ChangeState(_parent.deadState);
            return;
        }

        if (_runStateTime > hitData.stunTime)
        {
            // Called every frame after stunTime; the AI control leads the NPC out of this state.
            _parent.aiControl.EndCurrentTask();
        }
    }


    public override void ExitState()
    {
        // Undoes the sorting order of 0 set on entry.
        _parent.ghostEffect.SetSprSortingOrder(1);

    }
}
