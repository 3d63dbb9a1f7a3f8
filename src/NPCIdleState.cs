/*
 * Idle behaviour plays the idle animation on entry, keeps facing the enemy every frame, and lets
 * the AI control's IdleStateThinking choose the next action on each check.
 */
using UnityEngine;

public class NPCIdleState : BasicState
{
    NpcControl _parent;

    public NPCIdleState(NpcControl fighter)
    {
        _stateID = StateID.IdleStateID;
        _parent = fighter;
    }

    public override void ExcuseState()
    {
        _parent.UpdateFacingEnemy();
    }

    public override void EnterState()
    {
        _parent.animator.Play(AnimationIndex.eAnimationIndex.IDLE, string.Empty);
    }

    public override void CheckNextState()
    {
        _parent.aiControl.IdleStateThinking();
    }

    public override void ExitState()
    {

    }
}
