/*
 * Runs a player's ultimate attack as a timed sequence driven by ExcuseState. During the opening
 * charge window the player can be dash-attacked and the opponent is alerted. Prepare and aura
 * effects then spawn at their timeCreate, and the projectile launches and clears the prepare
 * effects. ReloadState receives outside outcomes (lost clash, ended skill, or a hit starting a
 * push contest) and toggles the push button. While that contest runs, screen taps push the skill
 * and the endTime exit is suspended. LoadData must run first, and ExitState despawns kept effects.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerUltimateMoveState : BasicState {
   
    private PlayerControl _parent;
    private float _runStateTime;
    private UltimateMoveData stateData;

    private List<Transform> prepareFxSpawn;
    private List<Transform> auraFxSpawn;
    private bool isSpawnProjectile;
    private int spawnPrepareFxIndex;
    private int spawnAuraFxIndex;
    private Vector3 atkDirection;
    private bool hitUltimateMove;
    private BaseSkill superSkill;
    #region BasicState(Public)

    public PlayerUltimateMoveState(PlayerControl fighter) {
        _stateID = StateID.UltimateMoveStateID;
        _parent = fighter;

        prepareFxSpawn = new List<Transform>();
        auraFxSpawn = new List<Transform>();
    }

    public override void ExcuseState() {

        // canBeDashAtk is true only while the timer is below chargeEnergyTime. Testing it before
        // setting it means AlertUltimateMove fires once, on the first tick of the window.
        if (_runStateTime < stateData.chargeEnergyTime) {
            if (!_parent.canBeDashAtk) {
                _parent._oppenent.AlertUltimateMove();
            }
            _parent.canBeDashAtk = true;

        } else {
            _parent.canBeDashAtk = false;
        }


        // spawnPrepareFxIndex counts effects already spawned. With times 0.2 and 0.5 at time 0.3,
        // index 0 spawns and the counter becomes 1, so index 0 is skipped afterwards and index 1
        // waits for 0.5. The counter therefore relies on entries being ordered by timeCreate.
        int lenPrepare = stateData.prepareFx.Length;
        for (int i = 0; i < lenPrepare; i++) {
            if (stateData.prepareFx[i].timeCreate < _runStateTime && this.spawnPrepareFxIndex <= i) {
                SpawnPrepareEffect(i);
                this.spawnPrepareFxIndex++;
            }
        }

        int lenAura = stateData.auraFx.Length;
        for (int i = 0; i < lenAura; i++) {
            if (stateData.auraFx[i].timeCreate < _runStateTime && this.spawnAuraFxIndex <= i) {
                SpawnAuraEffect(i);
                this.spawnAuraFxIndex++;
            }
        }

        // The projectile launches once per entry, together with a camera shake and flash.
        if (stateData.projectile.timeCreate < _runStateTime && !isSpawnProjectile) {
            SpawnProjectile();
            isSpawnProjectile = true;
            SingletonMono<CameraFxHandle>.I.ShakeNormalWithFlash();
        }

        // Taps only count after ReloadState has reported a hit of the super skill. Each tapping
        // frame pushes with pushSpeed and records a tracking event.
        if (this.hitUltimateMove && _parent.inputCtr.screenTab) {
            superSkill.OwnerPushSpeed(stateData.pushSpeed);
            SingletonMono<TrackingManager>.I.TrackEvent("PUSH_BTN");
        }

        // Time advances after the checks, so on the first tick the timer is 0 and every strict
        // comparison against timeCreate fails, even for 0.
        this._runStateTime += Time.deltaTime;
    }

    public override void EnterState() {
        
         _parent.ForceFacingEnemy();
        this._parent.KI -= this.stateData.kiCost;
        this._parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_CHARGE);
        this._parent.animator.Play(AnimationIndex.eAnimationIndex.ULTIMATE_SKILL, this.stateData.animationName);
        
        // Captured once at entry, so all effects and the projectile share one direction even if
        // the opponent moves.
        atkDirection = _parent.GetOpDirection();

        this._runStateTime = 0f;
        spawnAuraFxIndex = 0;
        spawnPrepareFxIndex = 0;
        isSpawnProjectile = false;
        hitUltimateMove = false;
        // Vibration starts only when the setting is on, while ExitState cancels vibrations
        // unconditionally.
        if (SingletonMono<DataManager>.I.isVibrateOn) {
            MoreMountains.NiceVibrations.MMVibrationManager.AndroidVibrate(10000, 1);
        }
    }
    public override void ReloadState(ReloadStateParam reloadData) {
        if (reloadData != null) {
            // A non-null reloadData is read as a SuperSkillReloadParam. The flags are tested in
            // order, so a lost clash takes priority over an ended skill.
            SuperSkillReloadParam reloadParam = reloadData as SuperSkillReloadParam;

            if (reloadParam.isLosehitFight) {
                SingletonMono<InGameGUI>.I.pushBtn.SetActive(false);
                // Losing applies the ULTIMATE_MOVE_LOSE hit data to this player with a zero
                // vector.
                this._parent.OnGetHit(this._parent.GetHitData(HitDataIndexName.ULTIMATE_MOVE_LOSE), Vector3.zero);

            } else if (reloadParam.isEndSkill) {
                SingletonMono<InGameGUI>.I.pushBtn.SetActive(false);
                this._parent.ChangeState(this._parent.idleState);

            } else if (reloadParam.isHitSuperSkill) {
                hitUltimateMove = true;
                SingletonMono<InGameGUI>.I.pushBtn.SetActive(true);
            }
        }
    }

    public override void LoadData() {
        this.stateData = this._parent.currentPowerData.ultimateMoveData;
        this.AddPrefabs();
    }

    public override void CheckNextState() {
        // During a push contest, time alone never ends the state; only outcomes from ReloadState
        // move it on.
        if (!hitUltimateMove && this._runStateTime > this.stateData.endTime) {
            this._parent.ChangeState(this._parent.idleState);
        }
    }

    private void AddPrefabs() {
        int lenPrepare = this.stateData.prepareFx.Length;
        for (int i = 0; i < lenPrepare; i++) {
            _parent.effectSpam.AddNewPrefab(stateData.prepareFx[i].prefab, 1, 5);
        }

        int lenAura = this.stateData.auraFx.Length;
        for (int i = 0; i < lenAura; i++) {
            _parent.effectSpam.AddNewPrefab(stateData.auraFx[i].prefab, 1, 5);
        }

        _parent.effectSpam.AddNewPrefab(stateData.projectile.prefab, 1, 1);
    }
    public override bool CanEnterState() {
        if (_parent.KI >= stateData.kiCost) { 
            return true;
        }
        return false;
    }
    #endregion

    #region Private Method

    private void SpawnProjectile() {
        
        _parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_LAUNCH);

        Transform projectile = _parent.effectSpam.SpawnPrefab(stateData.projectile.prefab);
        projectile.position = _parent.CalculatorSpawnPosition(stateData.projectile.offset);
        // The projectile uses the direction captured at entry rather than the opponent's current
        // direction.
        projectile.right = atkDirection;

        superSkill = projectile.GetComponent<BaseSkill>();
        superSkill.StartSkill(_parent);

        // Only a KiBlast projectile gets ULTIMATE_MOVE_0 hit data.
        if (superSkill as KiBlast) {
            superSkill.SetHitData(HitDataIndexName.ULTIMATE_MOVE_0, 1);
        }

        // A projectile that does not destroy itself is tracked with the aura effects so ExitState
        // despawns it. Prepare effects are removed at launch.
        if (!stateData.projectile.isAutoDestroy) { auraFxSpawn.Add(projectile); }
        if (prepareFxSpawn.Count > 0) {
            _parent.effectSpam.DespawnPrefabs(prepareFxSpawn);
            prepareFxSpawn.Clear();
        }
    }


    private void SpawnAuraEffect(int _index) {
        Transform newFx = _parent.effectSpam.SpawnPrefab(stateData.auraFx[_index].prefab);
        newFx.position = _parent.CalculatorSpawnPosition(stateData.auraFx[_index].offset);
        newFx.right = atkDirection;

        // Only aura effects that do not destroy themselves are kept, so that ExitState can return
        // them to the pool.
        if (!stateData.auraFx[_index].isAutoDestroy) { auraFxSpawn.Add(newFx); }
    }

    private void SpawnPrepareEffect(int _index) {
        Transform newFx = _parent.effectSpam.SpawnPrefab(stateData.prepareFx[_index].prefab);
        newFx.position = _parent.CalculatorSpawnPosition(stateData.prepareFx[_index].offset);
        newFx.right = atkDirection;

        // Kept prepare effects are despawned either when the projectile launches or in ExitState.
        if (!stateData.prepareFx[_index].isAutoDestroy) { prepareFxSpawn.Add(newFx); }
    }

    public override void ExitState() {
        // Resetting here lets the next entry's first tick alert the opponent again.
        _parent.canBeDashAtk = false;

        if (auraFxSpawn.Count > 0) {
            _parent.effectSpam.DespawnPrefabs(auraFxSpawn);
            auraFxSpawn.Clear();
        }
        if (prepareFxSpawn.Count > 0) {
            _parent.effectSpam.DespawnPrefabs(prepareFxSpawn);
            prepareFxSpawn.Clear();
        }

        MoreMountains.NiceVibrations.MMVibrationManager.AndroidCancelVibrations();
    }
    #endregion
}
