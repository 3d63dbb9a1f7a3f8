/*
 * Runs an NPC counter attack in two phases that share one run timer. Entering starts a prepare
 * phase that slides the NPC along its attack direction with decaying speed, and ends the AI task
 * after endTime. ReloadState switches to the active phase, which spawns projectiles and effects as
 * their creation times pass and asks the AI to think after counterTime. LoadData must run before
 * EnterState because it fills stateData.
 */
using UnityEngine;
using DG.Tweening;

public class NPCCounterState : BasicState
{
    private NpcControl _parent;

    private Vector2 _counterDirection = Vector2.zero;

    private float _runStateTime;

    private float _counterSpeed;

    /// <summary>
    /// This is false in the prepare phase and true after ReloadState, and it picks the branch in
    /// both ExcuseState and CheckNextState.
    /// </summary>
    bool counterActive;

    private CounterStateData stateData;

    private int spawnProjectileIndex;

    private int spawnFXIndex;


    public NPCCounterState(NpcControl fighter)
    {

        _stateID = StateID.CounterStateID;
        _parent = fighter;
    }

    override public void EnterState()
    {

        _parent.canCounterAtk = true;
        _parent.animator.Play(AnimationIndex.eAnimationIndex.COUNTER_PREPARE);
        _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
        _parent.audioHandle.PlaySound(SoundIndex.COUNTER);

        counterActive = false;
        _runStateTime = 0;
        spawnProjectileIndex = 0;
        spawnFXIndex = 0;
        _counterSpeed = stateData.spd;
        _counterDirection = _parent.GetAtkDirection();
    }

    override public void LoadData()
    {
        stateData = _parent.currentPowerData.counterStateData;
        AddPrefabs();

    }


    public override void ReloadState(ReloadStateParam reloadData = null)
    {
        // Restarts the timer, so counterTime and every creation time are measured from the switch
        // to the active phase.
        counterActive = true;
        _runStateTime = 0;
        _parent.animator.Play(AnimationIndex.eAnimationIndex.COUNTER);
        _parent.ForceFacingEnemy();
        _parent.ghostEffect.StopGhostFx();


    }

    void AddPrefabs()
    {
        var maxOject = stateData.particleFx.Length;

        for (int i = 0; i < maxOject; i++)
        {
            _parent.effectSpam.AddNewPrefab(stateData.particleFx[i].prefab, 1, 5);

        }
        maxOject = stateData.projectile.Length;

        for (int i = 0; i < maxOject; i++)
        {
            _parent.effectSpam.AddNewPrefab(stateData.projectile[i].prefab, 1, 5);

        }
    }


    public override void CheckNextState()
    {
        if (counterActive)
        {
            if (_runStateTime > stateData.counterTime)
            {
                _parent.aiControl.CounterThinging();
            }
        }
        else
        {
            if (_runStateTime > stateData.endTime)
            {
                _parent.aiControl.EndCurrentTask();
            }
        }
    }

    override public void ExitState()
    {
        _parent.canCounterAtk = false;
        _parent.ghostEffect.StopGhostFx();
    }

    override public void ExcuseState()
    {
        if (counterActive)
        {
            var max = stateData.projectile.Length;
            for (int i = 0; i < max; i++)
            {
                // The index counts spawns so far, and an entry fires only when it is at or past
                // that count. With creation times 0.1 and 0.3, at 0.2 only entry 0 spawns and the
                // count becomes 1. At 0.4 entry 0 is skipped because 1 > 0, and entry 1 spawns.
                if (stateData.projectile[i].timeCreate < _runStateTime && spawnProjectileIndex <= i)
                {
                    SpawnProjectile(i);

                    spawnProjectileIndex++;

                }
            }
            max = stateData.particleFx.Length;
            for (int i = 0; i < max; i++)
            {
                if (stateData.particleFx[i].timeCreate < _runStateTime && spawnFXIndex <= i)
                {
                    SpawnFX(i);

                    spawnFXIndex++;

                }
            }
        }

        else
        {
            if (_runStateTime < stateData.moveTime)
            {
                Vector2 delta = _counterDirection * _counterSpeed * Time.deltaTime;
                _parent.moveHandler.moveATK(delta);

                // Friction multiplies the speed each frame, so with spd 10 and friction 0.9 the
                // frames move at 10, then 9, then 8.1.
                _counterSpeed *= stateData.friction;
            }
            else
            {
                _parent.ghostEffect.StopGhostFx();
            }
        }

        // The timer advances after this frame's work, so every comparison uses the time up to the
        // previous frame.
        _runStateTime += Time.deltaTime;
    }

    void SpawnProjectile(int _index)
    {
        var projectile = _parent.effectSpam.SpawnPrefab(stateData.projectile[_index].prefab);

        projectile.position = _parent.CalculatorSpawnPosition(stateData.projectile[_index].offset);

        // The projectile takes the attack direction read at spawn time, not the one captured on
        // entry.
        projectile.right = _parent.GetAtkDirection();

        projectile.GetComponent<BaseSkill>().StartSkill(_parent);
    }

    void SpawnFX(int _index)
    {
        var prl = _parent.effectSpam.SpawnPrefab(stateData.particleFx[_index].prefab);

        prl.position = _parent.CalculatorSpawnPosition(stateData.particleFx[_index].offset);

        prl.right = _parent.GetAtkDirection();
    }

}
