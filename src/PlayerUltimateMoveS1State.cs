/*
 * Runs an ultimate attack built around one projectile. On the first ExcuseState frame it spawns
 * the projectile aimed at the opponent, and it starts the projectile once the run time passes
 * timeCreate; ExitState starts it if that never happened. While the run time is under
 * chargeEnergyTime, canBeDashAtk is held true. ReloadState reads a SuperSkillReloadParam: a lost
 * clash applies the ULTIMATE_MOVE_LOSE hit, an ended skill returns to idle, and a hit on the skill
 * shows the push button and keeps the state from timing out.
 */
using UnityEngine;

public class PlayerUltimateMoveS1State : PlayerUltimateMoveState
{
    private PlayerControl _parent;
    private float _runStateTime;
    UltimateMoveS1Data stateData;
    bool isSpawnProjectile = false;
    BaseSkill superSkill;
    Vector3 atkDirection;
    bool hitUltimateMove = false;
    bool mIsStartSkill = false;
    public PlayerUltimateMoveS1State(PlayerControl fighter) : base(fighter)
    {
        _stateID = StateID.UltimateMoveStateID;
        _parent = fighter;
    }


    public override void ReloadState(ReloadStateParam reloadData)
    {
        if (reloadData != null)
        {
            // The flags are checked in order, so a lost clash takes precedence over an ended
            // skill, which takes precedence over a hit.
            var superSkillData = reloadData as SuperSkillReloadParam;

            if (superSkillData.isLosehitFight)
            {
                SingletonMono<InGameGUI>.I.pushBtn.SetActive(false);
                _parent.OnGetHit(_parent.GetHitData(HitDataIndexName.ULTIMATE_MOVE_LOSE), Vector3.zero);
            }
            else if (superSkillData.isEndSkill)
            {
                SingletonMono<InGameGUI>.I.pushBtn.SetActive(false);
                _parent.ChangeState(_parent.idleState);
            }
            else if (superSkillData.isHitSuperSkill)
            {
                hitUltimateMove = true;
                SingletonMono<InGameGUI>.I.pushBtn.SetActive(true);
            }
        }
    }
    public override void EnterState()
    {
        _parent.ForceFacingEnemy();
        // KI is spent on entry; CanEnterState admits the state only when KI is at least kiCost.
        _parent.KI -= stateData.kiCost;
        _parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_CHARGE);
        _parent.animator.Play(AnimationIndex.eAnimationIndex.ULTIMATE_SKILL, stateData.animationName);
        atkDirection = _parent.GetOpDirection();
        _runStateTime = 0;
        isSpawnProjectile = false;
        hitUltimateMove = false;
        mIsStartSkill = false;
    }

    public override void LoadData()
    {
        stateData = _parent.currentPowerData.ultimateMoveS1Data;
    }

    public override void ExcuseState()
    {
        if (_runStateTime < stateData.chargeEnergyTime)
        {
            // The opponent is alerted only on the frame when canBeDashAtk goes from false to true,
            // not on every charging frame.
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


        if (!isSpawnProjectile)
        {
            _parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_LAUNCH);
            var skill = _parent.effectSpam.SpawnPrefab(stateData.projectile.prefab);
            skill.position = _parent.CalculatorSpawnPosition(stateData.projectile.offset);
            // Points the spawned transform's right axis at the opponent's position at spawn time.
            skill.right = (_parent._oppenent.transform.position - skill.position).normalized;
            superSkill = skill.GetComponent<BaseSkill>();

            isSpawnProjectile = true;
            SingletonMono<CameraFxHandle>.I.ShakeNormalWithFlash();
        }


        if (stateData.projectile.timeCreate < _runStateTime && !mIsStartSkill)
        {
            mIsStartSkill = true;
            superSkill.StartSkill(_parent);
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
        if (!mIsStartSkill && superSkill != null)
        {
            mIsStartSkill = true;
            superSkill.StartSkill(_parent);
        }
        _parent.canBeDashAtk = false;
        MoreMountains.NiceVibrations.MMVibrationManager.AndroidCancelVibrations();
    }

    public override void CheckNextState()
    {
        // Once ReloadState has reported a hit on the skill, endTime no longer ends the state.
        if (!hitUltimateMove && _runStateTime > stateData.endTime)
        {
            _parent.ChangeState(_parent.idleState);
        }
    }
}
