/*
 * Runs a multi-shot ultimate attack. After paying KI and optionally spawning a charge aura, it
 * fires numProjectile projectiles spaced evenly from timeCreate to endTime, all along the opponent
 * direction captured on entry. During chargeEnergyTime, canBeDashAtk is held true and the opponent
 * is alerted once. Any ReloadState call ends the attack at once, and ExitState clears the dash
 * flag and cancels Android vibration.
 */
using UnityEngine;
using MoreMountains.NiceVibrations;

public class PlayerUltimateMoveS2State : PlayerUltimateMoveState
{
    private PlayerControl _parent;
    private float _runStateTime;
    UltimateMoveS2Data stateData;
    int mNumSpawnedProjectile;
    float mDeltaTime;
    Vector3 atkDirection;
    public override void ExitState()
    {
        _parent.canBeDashAtk = false;
        MMVibrationManager.AndroidCancelVibrations();
    }
    public override void LoadData()
    {
        stateData = _parent.currentPowerData.ultimateMoveS2Data;
    }
    public override void EnterState()
    {
        _parent.ForceFacingEnemy();
        _parent.KI -= stateData.kiCost;
        _parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_CHARGE);
        _parent.animator.Play(AnimationIndex.eAnimationIndex.ULTIMATE_SKILL, stateData.animationName);

        atkDirection = _parent.GetOpDirection();
        _runStateTime = 0;
        mNumSpawnedProjectile = 0;
        // With endTime 3, timeCreate 1 and 5 projectiles, shots are 0.5 s apart. A single shot
        // has no interval.
        mDeltaTime = stateData.numProjectile > 1 ? (stateData.endTime - stateData.projectile.timeCreate) / (stateData.numProjectile - 1) : 0;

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

    public override bool CanEnterState()
    {
        if (_parent.KI >= stateData.kiCost)
            return true;
        return false;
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


        // Shot k becomes due once the run time passes timeCreate plus k intervals; with timeCreate
        // 1 and an interval of 0.5, shots fire after 1, 1.5, 2 and so on. At most one shot fires
        // per frame, so a long frame delays the later shots rather than firing several at once.
        if (stateData.projectile.timeCreate + mDeltaTime * mNumSpawnedProjectile < _runStateTime && mNumSpawnedProjectile < stateData.numProjectile)
        {
            if (mNumSpawnedProjectile == 0)
            {
                // Only the first shot vibrates, and only when vibration is switched on in
                // DataManager.
                if (SingletonMono<DataManager>.I.isVibrateOn)
                MMVibrationManager.Haptic(HapticTypes.LightImpact);
            }
            _parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_LAUNCH);
            var skill = _parent.effectSpam.SpawnPrefab(stateData.projectile.prefab);

            if (stateData.randomPos)
            {
                // The y offset is scaled by a random factor from -1 to 2, so a shot's height can
                // fall anywhere from the mirrored offset to twice the offset.
                skill.position = _parent.CalculatorSpawnPosition(new Vector3(stateData.projectile.offset.x, stateData.projectile.offset.y * Random.Range(-1f, 2f), stateData.projectile.offset.z));
            }
            else
            {
                skill.position = _parent.CalculatorSpawnPosition(stateData.projectile.offset);
            }

            // Every shot uses the direction captured in EnterState, so the shots do not follow an
            // opponent who moves.
            skill.right = atkDirection;
            skill.GetComponent<BaseSkill>().StartSkill(_parent);
            // Each shot gets 1/numProjectile as its hit data factor, for example 0.2 with five
            // shots.
            skill.GetComponent<BaseSkill>().SetHitData(HitDataIndexName.ULTIMATE_MOVE_0, 1.0f / stateData.numProjectile);
            SingletonMono<CameraFxHandle>.I.ShakeShort();
            mNumSpawnedProjectile++;
        }

        _runStateTime += Time.deltaTime;
    }
    public PlayerUltimateMoveS2State(PlayerControl fighter) : base(fighter)
    {
        _stateID = StateID.UltimateMoveStateID;
        _parent = fighter;
    }

    public override void CheckNextState()
    {
        // The last shot is due at endTime, so the volley ends once it has fired.
        if (_runStateTime > stateData.endTime && mNumSpawnedProjectile >= stateData.numProjectile)
        {
            _parent.ChangeState(_parent.idleState);
        }
    }

}
