/*
 * Runs an NPC's normal attack. On entry it spends KI, turns to the enemy, plays a sound and picks
 * one of two animations by alternating hands. While running, a timer spawns one particle effect
 * and one projectile, each at its configured time. After endTime the AI picks what follows.
 * LoadData must run first because it sets stateData and registers both prefabs with the effect
 * spawner, and ResetMove restarts the attack without leaving the state.
 */
using UnityEngine;

public class NPCNormalMoveState : BasicState
{
    private NpcControl _parent;
    /// <summary>
    /// Chooses the animation; it flips in ExitState and at the start of ResetMove, so back-to-back
    /// attacks alternate.
    /// </summary>
    private bool isLeftHand;
    private float _runStateTime;
    private NormalMoveData stateData;
    private bool isSpawnParticle;
    private bool isSpawnProjectile;

    public NPCNormalMoveState(NpcControl fighter)
    {
        _stateID = StateID.NormalMoveStateID;
        _parent = fighter;
    }

    public override void LoadData()
    {
        stateData = _parent.currentPowerData.normalMoveData;
        _parent.effectSpam.AddNewPrefab(stateData.projectile.prefab, 5, 10);
        _parent.effectSpam.AddNewPrefab(stateData.particleFx.prefab, 3, 10);
    }
    public override void EnterState()
    {
        // The KI comparison against the cost happens in CanEnterState, not here.
        _parent.KI -= stateData.kiCost;
        _parent.ForceFacingEnemy();
        _parent.audioHandle.PlaySound(SoundIndex.NORMAL_SKILL);
        if (isLeftHand)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.NORMAL_SKILL_0);
        }
        else
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.NORMAL_SKILL_1);
        }
        // Clearing these flags re-arms both one-time spawns for this run.
        isSpawnParticle = false;
        isSpawnProjectile = false;
        _runStateTime = 0f;
    }

    void SpawnProjectile()
    {
        Transform p = _parent.effectSpam.SpawnPrefab(stateData.projectile.prefab);
        p.position = _parent.CalculatorSpawnPosition(stateData.projectile.offset);
        p.right = _parent.GetSkillDirection();
        // The projectile receives the parent so it can act on the NPC's behalf.
        p.GetComponent<BaseSkill>().StartSkill(_parent);
    }

    public override void CheckNextState()
    {
        // The comparison is strict, so the AI is consulted only on the first frame after endTime
        // passes.
        if (_runStateTime > stateData.endTime)
        {
            _parent.aiControl.NormalMoveThinging();
        }
    }
    public override void ExitState()
    {
        isLeftHand = !isLeftHand;
    }

    public override bool CanEnterState()
    {
        // Equal KI passes: with KI 10 and cost 10 the state is entered and KI drops to 0.
        if (_parent.KI >= stateData.kiCost)
            return true;
        return false;
    }

    public void ResetMove()
    {
        // Flipping before the animation is chosen makes a reset play the other hand from the one
        // just used.
        isLeftHand = !isLeftHand;
        _parent.KI -= stateData.kiCost;
        _parent.ForceFacingEnemy();
        _parent.audioHandle.PlaySound(SoundIndex.NORMAL_SKILL);
        if (isLeftHand)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.NORMAL_SKILL_0);
        }
        else
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.NORMAL_SKILL_1);
        }
        isSpawnParticle = false;
        isSpawnProjectile = false;
        _runStateTime = 0f;
    }

    void SpawnParticleFX()
    {
        Transform p = _parent.effectSpam.SpawnPrefab(stateData.particleFx.prefab);
        p.position = _parent.CalculatorSpawnPosition(stateData.particleFx.offset);
        p.right = _parent.GetSkillDirection();
    }

    public override void ExcuseState()
    {
        _runStateTime += Time.deltaTime;
        // Each spawn fires at most once per run; their order depends only on the two timeCreate
        // values.
        if (_runStateTime > stateData.particleFx.timeCreate && !isSpawnParticle)
        {
            SpawnParticleFX();
            isSpawnParticle = true;
        }
        if (_runStateTime > stateData.projectile.timeCreate && !isSpawnProjectile)
        {
            SpawnProjectile();
            isSpawnProjectile = true;
        }
    }
}
