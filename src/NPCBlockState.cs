/*
 * Runs an NPC's block state. It faces the enemy, lets the AI think about blocking, counts a block
 * timer down each frame, and ends the AI task once the timer drops below zero.
 */
using UnityEngine;
using DG.Tweening;

public class NPCBlockState : BasicState
{

    private NpcControl _parent;

    private float blockTime;


    #region implemented abstract members of BasicState

    public override void ReloadState(ReloadStateParam reloadData = null)
    {
        _parent.ForceFacingEnemy();
        _parent.aiControl.BlockStateThinking();
    }

    public void SetBlockTime(float time)
    {
        // Keeps only the larger value, so with 0.5 left a request of 0.2 is ignored, while 0.8
        // replaces it.
        if(blockTime < time)
        {
            blockTime = time;
        }
            
    }


    public NPCBlockState(NpcControl fighter)
    {

        _stateID = StateID.BlockStateID;
        _parent = fighter;
    }

    public override void CheckNextState()
    {

        // The test is strictly below zero, so a timer at exactly 0 keeps blocking one more frame.
        if (blockTime < 0f)
        {
            _parent.aiControl.EndCurrentTask();
        }
    }



    public override void ExcuseState()
    {
        blockTime -= Time.deltaTime;
    }

    public override void EnterState()
    {
        _parent.audioHandle.PlaySound(SoundIndex.JUMP);
        _parent.animator.Play(AnimationIndex.eAnimationIndex.BLOCK);
    }

    public override void ExitState()
    {

    }

    #endregion



}
