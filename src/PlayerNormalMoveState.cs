/*
 * Runs a timed normal attack for a PlayerControl. Entering spends KI, faces the enemy and plays
 * one of two alternating animations. Each ExcuseState tick then advances a timer that spawns a
 * particle effect and a projectile once each, at their configured times. LoadData must run before
 * entry, because it supplies the cost and timing data and registers both prefabs with the effect
 * pool. Once the timer passes endTime, CheckNextState returns the player to idle.
 */
using UnityEngine;

public class PlayerNormalMoveState : BasicState {
    private PlayerControl _parent;
    private bool isLeftHand;
    private float _runStateTime;
    private NormalMoveData stateData;


    private bool isSpawnParticle;
    private bool isSpawnProjectile;
    public PlayerNormalMoveState(PlayerControl fighter) {
        _stateID = StateID.NormalMoveStateID;
        _parent = fighter;
    }
    public override void LoadData() {
        stateData = _parent.currentPowerData.normalMoveData;

        _parent.effectSpam.AddNewPrefab(stateData.projectile.prefab, 5, 10);
        _parent.effectSpam.AddNewPrefab(stateData.particleFx.prefab, 3, 10);
    }
    public override void EnterState() { 
        _parent.KI -= stateData.kiCost;
        _parent.ForceFacingEnemy();
        _parent.audioHandle.PlaySound(SoundIndex.NORMAL_SKILL);
        if (isLeftHand) {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.NORMAL_SKILL_0);
        } else {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.NORMAL_SKILL_1);
        }
        isSpawnParticle = false;
        isSpawnProjectile = false;
        _runStateTime = 0f;
    }

    public override bool CanEnterState() {
        // Entry is allowed when KI exactly equals the cost. For example, KI 20 with cost 20 passes
        // and leaves 0 after EnterState.
        if (_parent.KI >= stateData.kiCost) { return true; }
        return false;
    }

    private void SpawnParticleFX() {
        Transform newFx = _parent.effectSpam.SpawnPrefab(stateData.particleFx.prefab);
        newFx.position = _parent.CalculatorSpawnPosition(stateData.particleFx.offset);
        newFx.right = _parent.GetOpDirection();
    }
    private void SpawnProjectile() {
         Transform projectile = _parent.effectSpam.SpawnPrefab(stateData.projectile.prefab);
        projectile.position = _parent.CalculatorSpawnPosition(stateData.projectile.offset);
        projectile.right = _parent.GetOpDirection();
        projectile.GetComponent<BaseSkill>().StartSkill(_parent);
    }
    public override void CheckNextState() {
        if (_runStateTime > stateData.endTime) {
            _parent.ChangeState(_parent.idleState);
        }
    }

    public override void ExitState() {
        // Flipping the flag on exit makes successive uses alternate animations. Because the flag
        // starts false, the first use plays NORMAL_SKILL_1.
        isLeftHand = !isLeftHand;
    }

    public override void ExcuseState() {
        // The timer advances before the checks, so with a positive deltaTime a timeCreate of 0
        // still fires on the first tick. The flags, reset in EnterState, limit each spawn to once
        // per entry.
        _runStateTime += Time.deltaTime;

        if (_runStateTime > stateData.particleFx.timeCreate && !isSpawnParticle) {
            SpawnParticleFX();
            isSpawnParticle = true;
        }

        if (_runStateTime > stateData.projectile.timeCreate && !isSpawnProjectile) {
            SpawnProjectile();
            isSpawnProjectile = true;
        }
    }
}
