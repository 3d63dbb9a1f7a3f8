/*
 * Runs a ring-burst ultimate attack. After paying KI and optionally spawning a charge aura, it
 * fires once when the run time passes timeCreate, spawning numProjectile projectiles spread evenly
 * around the player and pointing outward. During chargeEnergyTime, canBeDashAtk is held true and
 * the opponent is alerted once. The state ends after endTime, or at once on any ReloadState call.
 * ExitState clears the dash flag and S3UltimateHitCounter and cancels Android vibration.
 */
using UnityEngine;
using MoreMountains.NiceVibrations;

public class PlayerUltimateMoveS3State : PlayerUltimateMoveState
{
    private PlayerControl _parent;
    private float _runStateTime;
    UltimateMoveS3Data stateData;
    Vector3 atkDirection;
    bool isSpawnProjectile;

    public PlayerUltimateMoveS3State(PlayerControl fighter) : base(fighter)
    {
        _stateID = StateID.UltimateMoveStateID;
        _parent = fighter;
    }


    public override void LoadData()
    {
        stateData = _parent.currentPowerData.ultimateMoveS3Data;
    }

    public override void EnterState()
    {
        _parent.ForceFacingEnemy();
        _parent.KI -= stateData.kiCost;
        _parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_CHARGE);
        _parent.animator.Play(AnimationIndex.eAnimationIndex.ULTIMATE_SKILL, stateData.animationName);
        isSpawnProjectile = false;
        atkDirection = _parent.GetOpDirection();
        _runStateTime = 0;

        if (stateData.chargeAuraPrefab.prefab != null)
        {
            var chargingAura = _parent.effectSpam.SpawnPrefab(stateData.chargeAuraPrefab.prefab);
            chargingAura.position = _parent.CalculatorSpawnPosition(stateData.chargeAuraPrefab.offset);
        }
    }

    public override void ReloadState(ReloadStateParam reloadData)
    {
        _parent.ChangeState(_parent.idleState);
    }

    public override void ExcuseState()
    {
        if (_runStateTime < stateData.chargeEnergyTime)
        {
            if (!_parent.canBeDashAtk)
            {
                _parent._oppenent.AlertUltimateMove();
            }
            _parent.canBeDashAtk = true;
        }
        else
        {
            _parent.canBeDashAtk = false;
        }


        // isSpawnProjectile makes the ring fire on one frame only.
        if (stateData.projectile.timeCreate < _runStateTime && !isSpawnProjectile)
        {
            isSpawnProjectile = true;
            _parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_LAUNCH);
            float angle = 0;
            // The shared S3UltimateHitCounter is zeroed when the ring fires and again on exit, so
            // each burst starts it at zero.
            _parent.S3UltimateHitCounter = 0;
            for (int i = 0; i < stateData.numProjectile; i++)
            {
                var skill = _parent.effectSpam.SpawnPrefab(stateData.projectile.prefab);
                // Angles step by 360/numProjectile about the z axis, starting from the attack
                // direction; four projectiles point at 0, 90, 180 and 270 degrees.
                var calculatedDir = Quaternion.Euler(0, 0, angle) * atkDirection;
                calculatedDir.Normalize();
                // Each projectile starts 5 units out from the spawn point along its own direction.
                skill.position = _parent.CalculatorSpawnPosition(Vector3.zero) + calculatedDir * 5f;
                skill.right = calculatedDir;
                skill.GetComponent<BaseSkill>().StartSkill(_parent);
                // Each projectile gets 1/numProjectile as its hit data factor, for example 0.25
                // with four projectiles.
                skill.GetComponent<BaseSkill>().SetHitData(HitDataIndexName.ULTIMATE_MOVE_0, 1.0f / stateData.numProjectile);
                skill.GetComponent<BaseSkill>().IsS3Skill = true;
                angle += 360f / stateData.numProjectile;
            }


            SingletonMono<CameraFxHandle>.I.ShakeNormalWithFlash();
        }

        _runStateTime += Time.deltaTime;
    }
    public override bool CanEnterState()
    {
        if (_parent.KI >= stateData.kiCost)
            return true;
        return false;
    }

    public override void ExitState()
    {
        _parent.canBeDashAtk = false;
        _parent.S3UltimateHitCounter = 0;
        MMVibrationManager.AndroidCancelVibrations();
    }

    public override void CheckNextState()
    {
        if (_runStateTime > stateData.endTime)
        {
            _parent.ChangeState(_parent.idleState);
        }
    }

}
