/*
 * Runs the player's counter move as two phases that share one timer. EnterState starts a prepare
 * phase that lunges along the attack direction, slowed by friction each frame, and leaves
 * canCounterAtk set. If endTime passes while still preparing, the state falls back to block or
 * idle. ReloadState switches to the active phase: it resets the timer, plays the counter animation
 * and faces the enemy. ExcuseState then spawns the configured projectiles and effects on schedule
 * until counterTime sends the player to idle, and ExitState clears canCounterAtk however the state
 * ends.
 */
using UnityEngine;

public class PlayerCounterState : BasicState
{
    private PlayerControl _parent;

    private Vector2 _counterDirection = Vector2.zero;
    private float _runStateTime;
    private float _counterSpeed;
    /// <summary>
    /// False during the prepare phase and true once ReloadState has switched to the active phase;
    /// it selects the branch that both ExcuseState and CheckNextState take.
    /// </summary>
    private bool counterActive;
    private CounterStateData stateData;
    /// <summary>
    /// Number of projectile entries already spawned in the active phase; EnterState resets it.
    /// </summary>
    private int spawnProjectileIndex;
    private int spawnFXIndex;

    public PlayerCounterState(PlayerControl fighter)
    {
        _stateID = StateID.CounterStateID;
        _parent = fighter;
    }

    /// <summary>
    /// Starts the active phase; resetting _runStateTime makes counterTime and every timeCreate
    /// count from this moment rather than from EnterState.
    /// </summary>
    public override void ReloadState(ReloadStateParam reloadData = null)
    {
        counterActive = true;
        _runStateTime = 0;
        _parent.animator.Play(AnimationIndex.eAnimationIndex.COUNTER);
        _parent.ghostEffect.StopGhostFx();
        _parent.ForceFacingEnemy();
    }

    public override void LoadData()
    {
        // Registers the prefabs for the current power's counter settings, so LoadData must run
        // before EnterState reads stateData.spd.
        stateData = _parent.currentPowerData.counterStateData;
        AddPrefabs();
    }

    public override void EnterState()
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

    public override void CheckNextState()
    {
        if (counterActive)
        {
            if (_runStateTime > stateData.counterTime)
            {
                _parent.ChangeState(_parent.idleState);
            }
        }
        else if (_runStateTime > stateData.endTime)
        {
            if (_parent.inputCtr.blockHold)
            {
                _parent.ChangeState(_parent.blockState);
            }
            else
            {
                _parent.ChangeState(_parent.idleState);
            }
        }
    }

    public override void ExcuseState()
    {
        if (counterActive)
        {
            var max = stateData.projectile.Length;
            for (var i = 0; i < max; i++)
            {
                // Spawns each entry once its timeCreate has passed, and the index guard expects
                // entries in ascending timeCreate order. With times 0.1 and 0.3, entry 0 fires on
                // the first frame past 0.1 (index 0 to 1) and entry 1 on the first frame past 0.3
                // (index 1 to 2).
                if (stateData.projectile[i].timeCreate < _runStateTime && spawnProjectileIndex <= i)
                {
                    SpawnProjectile(i);
                    spawnProjectileIndex++;
                }
            }
            max = stateData.particleFx.Length;
            for (var i = 0; i < max; i++)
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
                var velocity = _counterDirection * _counterSpeed * Time.deltaTime;
                _parent.moveHandler.moveATK(velocity);
                // Friction compounds per frame: spd 10 with friction 0.9 gives speeds of 10, 9 and
                // 8.1 over three frames.
                _counterSpeed *= stateData.friction;
            }
            else
            {
                _parent.ghostEffect.StopGhostFx();
            }
        }
        // The timer advances after the checks, so the first frame of each phase runs at time 0.
        _runStateTime += Time.deltaTime;
    }

    public override void ExitState()
    {
        _parent.canCounterAtk = false;
        _parent.ghostEffect.StopGhostFx();
    }

    /// <summary>
    /// Registers every particle and projectile prefab with effectSpam so that SpawnPrefab can
    /// produce them later.
    /// </summary>
    private void AddPrefabs()
    {
        var max = stateData.particleFx.Length;
        for (var i = 0; i < max; i++)
        {
            _parent.effectSpam.AddNewPrefab(stateData.particleFx[i].prefab, 1, 5);
        }
        max = stateData.projectile.Length;
        for (var i = 0; i < max; i++)
        {
            _parent.effectSpam.AddNewPrefab(stateData.projectile[i].prefab, 1, 5);
        }
    }

    private void SpawnProjectile(int _index)
    {
        var skill = _parent.effectSpam.SpawnPrefab(stateData.projectile[_index].prefab);
        skill.position = _parent.CalculatorSpawnPosition(stateData.projectile[_index].offset);
        // The direction is read at spawn time, not when the counter started.
        skill.right = _parent.GetAtkDirection();
        skill.GetComponent<BaseSkill>().StartSkill(_parent);
    }

    private void SpawnFX(int _index)
    {
        var skill = _parent.effectSpam.SpawnPrefab(stateData.particleFx[_index].prefab);
        skill.position = _parent.CalculatorSpawnPosition(stateData.particleFx[_index].offset);
        skill.right = _parent.GetAtkDirection();
    }
}
