/*
 * Runs an NPC teleport attack. Entering plays the teleport animation, charges kiCost and resets
 * the timer. After waitTime the NPC is placed once beside its opponent and plays an attack
 * animation picked by the offset's dominant axis. CheckNextState asks the AI for a follow-up after
 * changeTime and ends the task after endTime. CanEnterState requires that the opponent allows dash
 * attacks and that enough KI remains. LoadData must fill stateData first.
 */
using UnityEngine;

public class NPCDashState : BasicState
{
    private NpcControl _parent;

    private DashStateData stateData;

    private float _runStateTime;

    private bool isAtk;

    /// <summary>
    /// Repeats the entry steps, so calling it restarts the dash and charges KI again.
    /// </summary>
    public void ResetDash()
    {
        _parent.animator.Play(AnimationIndex.eAnimationIndex.TELEPORT);
        _runStateTime = 0;
        isAtk = false;
        _parent.audioHandle.PlaySound(SoundIndex.TELEPORT);
        _parent.KI -= stateData.kiCost;
    }


    public override void LoadData()
    {
        stateData = _parent.currentPowerData.dashStateData;
     }

    override public void EnterState()
    {

        _parent.animator.Play(AnimationIndex.eAnimationIndex.TELEPORT);
        _runStateTime = 0;
        isAtk = false;
        _parent.audioHandle.PlaySound(SoundIndex.TELEPORT);
        _parent.KI -= stateData.kiCost;

    }


    override public void ExcuseState()
    {



        if (!isAtk)
        {
            if (_runStateTime > stateData.waitTime)
            {

                var oppPos = _parent._oppenent._trans.position;

                var deltaPos = _parent.moveHandler.CalDashPosition(oppPos);

                // Only x and y take the offset, so the opponent's z is kept.
                oppPos.x += deltaPos.x;
                oppPos.y += deltaPos.y;

                _parent._trans.position = oppPos;

                _parent.UpdateFacingEnemy();


                // Ties go to the vertical branch. For an offset of (2, -3), |y| is larger and y is
                // negative, so TELEPORT_ATK_UP plays.
                if (Mathf.Abs(deltaPos.x) > Mathf.Abs(deltaPos.y))
                {

                    if(deltaPos.x > 0)
                    {
                        _parent.animator.Play(AnimationIndex.eAnimationIndex.TELEPORT_ATK_BACK);
                    }
                    else
                    {
                        _parent.animator.Play(AnimationIndex.eAnimationIndex.TELEPORT_ATK_FORWARD);
                    }

                }
                else
                {
                    if (deltaPos.y > 0)
                    {
                        _parent.animator.Play(AnimationIndex.eAnimationIndex.TELEPORT_ATK_DOWN);
                    }
                    else
                    {
                        _parent.animator.Play(AnimationIndex.eAnimationIndex.TELEPORT_ATK_UP);
                    }
                }

                isAtk = true;


            }
        }




        _runStateTime += Time.deltaTime;

    }



    public override void CheckNextState()
    {
        // endTime is checked first, so once both limits have passed the task ends instead of
        // asking for a follow-up.
        if (_runStateTime > stateData.endTime)
        {
            _parent.aiControl.EndCurrentTask();

        }
        else if (_runStateTime > stateData.changeTime)
        {

            _parent.aiControl.DashAtkThinging();
        }
    }

    public override bool CanEnterState()
    {
        if (_parent._oppenent.canBeDashAtk && _parent.KI >= stateData.kiCost)
        {
            return true;
        }
        return false;
    }


    public NPCDashState(NpcControl fighter)
    {

        _stateID = StateID.DashStateID;
        _parent = fighter;
    }
}
