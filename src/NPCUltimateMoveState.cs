/*
 * Runs an NPC's ultimate move as a timed state: LoadData registers the effect and projectile
 * prefabs, EnterState spends KI, faces the enemy and resets the counters, and ExcuseState is
 * ticked each frame to spawn prepare effects, aura effects and one projectile once their set times
 * pass. The projectile's BaseSkill is kept so that, after ReloadState reports a clash hit, the
 * state can push it at random intervals. CheckNextState returns to idle after endTime unless a
 * clash holds the state, and ExitState despawns the tracked effects and tells the AI its task is
 * done.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Charge Kame hô
/// </summary>
public class NPCUltimateMoveState : BasicState
{
    private NpcControl _parent;
    /// <summary>
    /// Seconds since EnterState, advanced at the end of each ExcuseState; every timing check
    /// compares against it.
    /// </summary>
    private float _runStateTime;
    private UltimateMoveData stateData;
    /// <summary>
    /// Prepare effects that do not destroy themselves; they are despawned at projectile launch or
    /// in ExitState.
    /// </summary>
    private List<Transform> prepareFxSpawn;
    /// <summary>
    /// Aura effects, and the projectile when it is not auto-destroyed; these are despawned only in
    /// ExitState.
    /// </summary>
    private List<Transform> auraFxSpawn;
    private bool isSpawnProjectile;
    /// <summary>
    /// Count of prepare effects spawned so far; entry i spawns only while this count is at most i.
    /// </summary>
    private int spawnPrepareFxIndex;
    private int spawnAuraFxIndex;
    private Vector3 atkDirection;
    private bool hitUltimateMove;
    /// <summary>
    /// Countdown in seconds to the next push on the projectile while a clash is running.
    /// </summary>
    private float _pushUltimateMoveSpd;
    private BaseSkill superSkill;

    public NPCUltimateMoveState(NpcControl fighter)
    {
        _stateID = StateID.UltimateMoveStateID;
        _parent = fighter;
        prepareFxSpawn = new List<Transform>();
        auraFxSpawn = new List<Transform>();
    }

    public override void LoadData()
    {
        // stateData comes from the current power data, so LoadData must run before EnterState or
        // CanEnterState read it.
        stateData = _parent.currentPowerData.ultimateMoveData;

        AddPrefabs();
    }

    public override void EnterState()
    {
        _parent.KI -= stateData.kiCost;
        _parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_CHARGE);

        _parent.ForceFacingEnemy();
        _parent.animator.Play(AnimationIndex.eAnimationIndex.ULTIMATE_SKILL, stateData.animationName);

        // The direction is captured once on entry and reused for every effect and the projectile,
        // so they stay aligned even if the NPC turns later.
        atkDirection = _parent.GetSkillDirection();
        _runStateTime = 0;
        spawnAuraFxIndex = 0;
        spawnPrepareFxIndex = 0;
        isSpawnProjectile = false;
        hitUltimateMove = false;
    }

    public override void ReloadState(ReloadStateParam reloadData)
    {
        if (reloadData != null)
        {
            // Any non-null param is assumed to be a SuperSkillReloadParam; the flags are checked
            // in order, so losing the clash takes priority over ending the skill.
            var reloadParam = (SuperSkillReloadParam) reloadData;
            if (reloadParam.isLosehitFight)
            {
                SingletonMono<InGameGUI>.I.pushBtn.SetActive(false);
                _parent.OnGetHit(_parent.GetHitData(HitDataIndexName.ULTIMATE_MOVE_LOSE), Vector3.zero);
            }
            else if (reloadParam.isEndSkill)
            {
                _parent.ChangeState(_parent.idleState);
            }
            else if (reloadParam.isHitSuperSkill)
            {
                // Marks a clash: ExcuseState starts pushing the projectile and CheckNextState no
                // longer exits at endTime.
                hitUltimateMove = true;
            }
        }
    }

    public override void ExcuseState()
    {
        // The NPC is open to dash attacks only during the charge window.
        if (_runStateTime < stateData.chargeEnergyTime)
        {
            _parent.canBeDashAtk = true;
        }
        else
        {
            _parent.canBeDashAtk = false;
        }

        var fxCount = stateData.prepareFx.Length;
        for (var i = 0; i < fxCount; i++)
        {
            // With entries at 0.2 and 0.5 seconds, at 0.3 entry 0 spawns and the count becomes 1;
            // at 0.6 entry 0 fails the count test and entry 1 spawns. If both times pass in one
            // frame, both spawn.
            if (stateData.prepareFx[i].timeCreate < _runStateTime && spawnPrepareFxIndex <= i)
            {
                SpawnPrepareEffect(i);
                spawnPrepareFxIndex++;
            }
        }

        fxCount = stateData.auraFx.Length;
        for (var i = 0; i < fxCount; i++)
        {
            if (stateData.auraFx[i].timeCreate < _runStateTime && spawnAuraFxIndex <= i)
            {
                SpawnAuraEffect(i);
                spawnAuraFxIndex++;
            }
        }

        // The strict comparison means a timeCreate of 0 still waits one frame, because
        // _runStateTime is 0 on the first tick.
        if (stateData.projectile.timeCreate < _runStateTime && !isSpawnProjectile)
        {
            SingletonMono<CameraFxHandle>.I.ShakeNormalWithFlash();
            SpawnProjectile();
            isSpawnProjectile = true;
        }

        if (hitUltimateMove)
        {
            // When the countdown drops below zero, one push is applied and a new delay from 0 to
            // 0.4 seconds is drawn; for example, 0.1 with 0.05-second frames goes 0.05, 0, -0.05,
            // and then a push happens.
            if (_pushUltimateMoveSpd < 0)
            {
                _pushUltimateMoveSpd = UnityEngine.Random.Range(0f, 0.4f);
                superSkill.OwnerPushSpeed(stateData.pushSpeed);
            }
            else
            {
                _pushUltimateMoveSpd -= Time.deltaTime;
            }
        }

        _runStateTime += Time.deltaTime;
    }

    private void SpawnProjectile()
    {
        _parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_LAUNCH);
        var prefab = _parent.effectSpam.SpawnPrefab(stateData.projectile.prefab);
        prefab.position = _parent.CalculatorSpawnPosition(stateData.projectile.offset);
        prefab.right = atkDirection;
        // Kept so that ExcuseState can call OwnerPushSpeed on it during a clash.
        superSkill = prefab.GetComponent<BaseSkill>();
        superSkill.StartSkill(_parent);
        // This relies on Unity object truthiness for the cast result, so only a KiBlast gets the
        // ULTIMATE_MOVE_0 hit data.
        if (superSkill as KiBlast)
        {
            superSkill.SetHitData(HitDataIndexName.ULTIMATE_MOVE_0, 1);
        }

        if (!stateData.projectile.isAutoDestroy)
        {
            auraFxSpawn.Add(prefab);
        }

        // Prepare effects end when the projectile launches.
        if (prepareFxSpawn.Count > 0)
        {
            _parent.effectSpam.DespawnPrefabs(prepareFxSpawn);
            prepareFxSpawn.Clear();
        }
    }

    public override void ExitState()
    {
        _parent.canBeDashAtk = false;
        // Tells the AI the task has finished, however the state was left.
        _parent.aiControl.CompleteTask();
        if (auraFxSpawn.Count > 0)
        {
            _parent.effectSpam.DespawnPrefabs(auraFxSpawn);
            auraFxSpawn.Clear();
        }

        if (prepareFxSpawn.Count > 0)
        {
            _parent.effectSpam.DespawnPrefabs(prepareFxSpawn);
            prepareFxSpawn.Clear();
        }
    }

    public override bool CanEnterState()
    {
        if (_parent.KI >= stateData.kiCost)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// Registers each prepare effect, each aura effect and the projectile prefab with effectSpam,
    /// so that the SpawnPrefab calls in this state can supply them.
    /// </summary>
    private void AddPrefabs()
    {
        var fxCount = stateData.prepareFx.Length;
        for (var i = 0; i < fxCount; i++)
        {
            _parent.effectSpam.AddNewPrefab(stateData.prepareFx[i].prefab, 1, 5);
        }

        fxCount = stateData.auraFx.Length;
        for (var i = 0; i < fxCount; i++)
        {
            _parent.effectSpam.AddNewPrefab(stateData.auraFx[i].prefab, 1, 5);
        }

        _parent.effectSpam.AddNewPrefab(stateData.projectile.prefab, 1, 1);
    }


    public override void CheckNextState()
    {
        if (!hitUltimateMove && _runStateTime > stateData.endTime)
        {
            _parent.ChangeState(_parent.idleState);
        }
    }

    private void SpawnAuraEffect(int _index)
    {
        var prefab = _parent.effectSpam.SpawnPrefab(stateData.auraFx[_index].prefab);
        prefab.position = _parent.CalculatorSpawnPosition(stateData.auraFx[_index].offset);
        prefab.right = atkDirection;
        if (!stateData.auraFx[_index].isAutoDestroy)
        {
            auraFxSpawn.Add(prefab);
        }
    }

    private void SpawnPrepareEffect(int _index)
    {
        var prefab = _parent.effectSpam.SpawnPrefab(stateData.prepareFx[_index].prefab);
        prefab.position = _parent.CalculatorSpawnPosition(stateData.prepareFx[_index].offset);
        prefab.right = atkDirection;
        if (!stateData.prepareFx[_index].isAutoDestroy)
        {
            prepareFxSpawn.Add(prefab);
        }
    }
}
