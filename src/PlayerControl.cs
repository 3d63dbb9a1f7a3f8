/*
 * Drives the player-controlled fighter. InitFighter gathers component references, builds one
 * instance of each state and loads power-level stats, and StartFight then enters the idle state.
 * Each frame, Update reads input, runs the current state and lets it pick the next one. Every
 * transition goes through ChangeState, which also alerts the opponent's AI. Outgoing hits go
 * through hitOpponent, which picks block, counter or clean-hit handling from both fighters' state
 * IDs; incoming hits reach OnGetHit, which routes by hit type, applies damage through UpdateHP and
 * moves into a hit state.
 */
using UnityEngine;
using MoreMountains.NiceVibrations;
public class PlayerControl : BaseCharacter
{
    [HideInInspector]
    public InputManager inputCtr;
    #region ========================PLAYER STATE=====================
    public PlayerIdleState idleState;
    public PlayerMoveState moveState;
    /// <summary>
    /// Indexed by combo step; CreateState fills entries 0 to 3 and LoadAllData loads the same
    /// entries.
    /// </summary>
    public PlayerAtkComboState[] atkComboState;
    public PlayerDashState dashState;
    public PlayerBlockState blockState;
    public PlayerCounterState counterState;
    public PlayerChargeEnergyState chargeEnergyState;
    public PlayerNormalMoveState normalMoveState;
    /// <summary>
    /// Rebuilt in PowerUpLevel, because its concrete class depends on the current power data's
    /// ultimateCustom value.
    /// </summary>
    public PlayerUltimateMoveState ultimateMoveState;
    public PlayerSuperMoveState superMoveState;
    public PlayerHitNormalState hitNormalState;
    public PlayerHitHardState hitHardState;
    public PlayerDeadState deadState;
    public PlayerWinState winState;
    #endregion
    private void ChangeSkin(string ID)
    {
        animator.ChangeSkin(ID);
    }
    /// <summary>
    /// On the ground the attack runs along the root's right axis, negated when facing left. In the
    /// air it aims straight at the opponent, so height counts: an opponent 3 to the right and 4 up
    /// gives (0.6, 0.8, 0).
    /// </summary>
    public Vector3 GetAtkDirection()
    {
        if (moveHandler.isGrounded)
        {
            if (isFacingRight)
            {
                return _trans.right;
            }
            else
            {
                return -_trans.right;
            }
        }
        else
        {
            return (_oppenent._trans.position - _trans.position).normalized;
        }
    }
    /// <summary>
    /// Replaces the NullState set by CreateState with idle and sizes effects from the BODY
    /// collider, so InitFighter must have run first.
    /// </summary>
    public override void StartFight()
    {
        ChangeState(idleState);
        this.effectSpam.SetBodySize(this.CachedTransform.GetComponent<BoxCollider2D>().size);
    }
    /// <summary>
    /// Moves the spawn child made in InitData to a local offset under BODY and returns its world
    /// position, so the offset follows BODY's flip and rotation.
    /// </summary>
    public Vector3 CalculatorSpawnPosition(Vector3 offset)
    {
        SpawnTransform.localPosition = offset;
        return SpawnTransform.position;
    }
    /// <summary>
    /// Needs InitData first, because LoadLevelPower at the end uses the animator, audio and effect
    /// references it sets, and LoadAllData calls LoadData on the states built here. currentState
    /// becomes NullState only afterwards, so the first ChangeState has a state to exit.
    /// </summary>
    private void CreateState()
    {
        idleState = new PlayerIdleState(this);
        moveState = new PlayerMoveState(this);
        atkComboState = new PlayerAtkComboState[6];
        for (int i = 0; i < 4; i++)
        {
            atkComboState[i] = new PlayerAtkComboState(this, i);
        }
        dashState = new PlayerDashState(this);
        blockState = new PlayerBlockState(this);
        counterState = new PlayerCounterState(this);
        chargeEnergyState = new PlayerChargeEnergyState(this);
        normalMoveState = new PlayerNormalMoveState(this);
        // Any ultimateCustom other than S1, S2 or S3, null included, falls to the base ultimate
        // class.
        switch (currentPowerData.ultimateCustom)
        {
            case "S1":
                ultimateMoveState = new PlayerUltimateMoveS1State(this);
                break;
            case "S2":
                ultimateMoveState = new PlayerUltimateMoveS2State(this);
                break;
            case "S3":
                ultimateMoveState = new PlayerUltimateMoveS3State(this);
                break;
            default:
                ultimateMoveState = new PlayerUltimateMoveState(this);
                break;
        }
        superMoveState = new PlayerSuperMoveState(this);
        hitNormalState = new PlayerHitNormalState(this);
        hitHardState = new PlayerHitHardState(this);
        deadState = new PlayerDeadState(this);
        winState = new PlayerWinState(this);
        LoadLevelPower();
        currentState = new NullState();
    }
    /// <summary>
    /// Calls LoadData on the idle, move, combo, dash, super, counter, normal-move and ultimate
    /// states only, then registers each non-null hit effect of the current power data with the
    /// effect spawner.
    /// </summary>
    private void LoadAllData()
    {
        this.idleState.LoadData();
        this.moveState.LoadData();
        for (int i = 0; i < 4; i++)
        {
            atkComboState[i].LoadData();
        }
        dashState.LoadData();
        superMoveState.LoadData();
        counterState.LoadData();
        normalMoveState.LoadData();
        ultimateMoveState.LoadData();
        for (int i = 0, n = this.currentPowerData.hitDataList.Length; i < n; i++)
        {
            if (currentPowerData.hitDataList[i].hitFx != null)
            {
                effectSpam.AddNewPrefab(currentPowerData.hitDataList[i].hitFx, 1, 10);
            }
        }
    }
    /// <summary>
    /// Repeat calls return at once while _isDead is set. The dead state is entered before
    /// base.OnDead runs, since ChangeState ignores every request while _isDead is true.
    /// </summary>
    public override void OnDead()
    {
        if (_isDead)
        {
            return;
        }
        InGameManager.I.BattleEnd(false);
        InGameGUI.I.ActEndFight(false);
        _oppenent.OnWin();
        ChangeState(deadState);
        base.OnDead();
    }
    #region ========================PLAYER STATE===================
    public void ChangeState(BasicState nextState)
    {
        // Once _isDead is set, no transition happens, and the current state is not exited
        // either.
        if (_isDead) return;
        currentState.ExitState();
        currentState = nextState;
        currentState.EnterState();
        // Runs after EnterState, so the opponent's AI reacts to the state now in effect.
        _oppenent.AlertAI(currentState.ID);
    }
    /// <summary>
    /// Sets facing from the fighters' x order and flips BODY's x scale to match. On the ground,
    /// BODY's right axis is reset to world right. In the air, it points along the line between the
    /// fighters, using self minus opponent when facing left, because the negative x scale already
    /// mirrors it.
    /// </summary>
    public void UpdateFacingEnemy()
    {
        Vector3 directionToMove;
        if (_oppenent._trans.position.x > _trans.position.x)
        {
            isFacingRight = true;
            CachedTransform.localScale = new Vector3(1, 1, 1);
            if (moveHandler.isGrounded)
            {
                directionToMove = Vector3.right;
            }
            else
            {
                directionToMove = _oppenent._trans.position - _trans.position;
                directionToMove.Normalize();
            }
        }
        else
        {
            isFacingRight = false;
            CachedTransform.localScale = new Vector3(-1, 1, 1);
            if (moveHandler.isGrounded)
            {
                directionToMove = Vector3.right;
            }
            else
            {
                directionToMove = _trans.position - _oppenent._trans.position;
                directionToMove.Normalize();
            }


        }
        CachedTransform.right = directionToMove;
    }
    /// <summary>
    /// Like UpdateFacingEnemy, but it always tilts BODY toward the opponent, grounded or not, and
    /// leaves isFacingRight unchanged.
    /// </summary>
    public void ForceFacingEnemy()
    {
        Vector3 directionToMove;
        if (_oppenent._trans.position.x > _trans.position.x)
        {
            CachedTransform.localScale = new Vector3(1, 1, 1);
            directionToMove = _oppenent._trans.position - _trans.position;
        }
        else
        {
            CachedTransform.localScale = new Vector3(-1, 1, 1);
            directionToMove = _trans.position - _oppenent._trans.position;
        }
        directionToMove.Normalize();
        CachedTransform.right = directionToMove;
    }
    public Vector3 GetOpDirection()
    {
        return (_oppenent._trans.position - _trans.position).normalized;
    }
    public override void hitOpponent(Vector3 position)
    {
        // A super move hitting an opponent who is mid-combo is dropped entirely: no effects, no
        // sound and no OnGetHit on the opponent.
        if (this.stateID == StateID.SuperMoveStateID && this._oppenent.stateID == StateID.AtkComboStateID) return;
        HitData hit = GetHitData(currentHitIndex);
        // When the opponent is ready to counter this hit, the attacker's own state, effects and
        // sound stay unchanged; the opponent still receives the hit below.
        if (_oppenent.canCounterAtk && _oppenent.stateID == StateID.CounterStateID && hit.canCounter)
        {
        }
        else if (_oppenent.stateID == StateID.BlockStateID && !hit.canBreakBlock)
        {
            // On a block, the current state is reloaded with this parameter pair, and only combo
            // attacks spawn the block effect and sound.
            AtkReloadParam param = new AtkReloadParam(false, true);
            currentState.ReloadState(param);
            if (stateID == StateID.AtkComboStateID)
            {
                effectSpam.SpawnBlockFX(position);
                audioHandle.PlaySound(SoundIndex.HIT_3);
            }
        }
        else
        {
            if (hit.hitFx != null)
            {
                Transform fx = effectSpam.SpawnPrefab(hit.hitFx);
				// Placed 10 units past the contact point, along the direction toward the opponent.
				fx.position = position + GetOpDirection() *10f;
            }
            audioHandle.PlaySound(hit.hitSound);
            if (stateID == StateID.AtkComboStateID)
            {
                AtkReloadParam param = new AtkReloadParam(true, false);
                currentState.ReloadState(param);
            }
        }
        // The SUPER_ATK_PUSH hit always reloads the current state with no parameter, whichever
        // branch ran above.
        if (currentHitIndex == HitDataIndexName.SUPER_ATK_PUSH)
        {
            currentState.ReloadState(null);
        }
        // Every hit that passes the first check reaches the opponent, blocked or countered ones
        // included.
        _oppenent.OnGetHit(hit, position);
    }
    public void StopFacingEnemy()
    {
        CachedTransform.right = Vector3.right;
    }
    #endregion
    #region ==========================INIT======================
    /// <summary>
    /// Runs once from InitFighter, before CreateState. BODY is the child that gets flipped and
    /// rotated for facing. The new spawn child sits at BODY's origin, so CalculatorSpawnPosition
    /// offsets are relative to BODY.
    /// </summary>
    void InitData()
    {
        this.name = "Player_" + currentPowerData.fighterName;
        _trans = this.transform;
        CachedTransform = _trans.Find("BODY");
        GameObject newGO = new GameObject();
        newGO.transform.SetParent(CachedTransform);
        newGO.transform.localPosition = Vector3.zero;
        newGO.transform.localScale = Vector3.one;
        SpawnTransform = newGO.transform;

        effectSpam = GetComponent<FighterEffectSpam>();
        effectSpam.Init();
        // Two specific fighter names get an extra effect from the effect spawner.
        if (currentPowerData.fighterName == "Ultra Instinct Goku" || currentPowerData.fighterName == "Ultra Instinct Vegeta")
        {
            effectSpam.AddUltraFX();
        }
        audioHandle = GetComponent<AudioHandle>();
        audioHandle.InitAudio(currentPowerData.soundData);

        ghostEffect = GetComponentInChildren<GhostEffect>();
        animator = GetComponent<SpineAnimator>();
        moveHandler = GetComponent<FighterMoveController2D>();
        inputCtr = new InputManager();
        CachedTransform.Find("SPRITE").transform.localScale = new Vector3(15, 15, 1);

        // Keeps the sign of BODY's x and y scale but sets their size to 1; for example, (-2, 3, 1)
        // becomes (-1, 1, 1).
        Vector3 orilocalScale = CachedTransform.localScale;
        CachedTransform.localScale = new Vector3(orilocalScale.x / Mathf.Abs(orilocalScale.x) * 1, orilocalScale.y / Mathf.Abs(orilocalScale.y) * 1, orilocalScale.z);
    }
    public void RecoveryKI()
    {
        KI += 5;
    }
    /// <summary>
    /// Difficulty and tutorial scaling stack, each truncated to an int: 100 damage becomes 120 in
    /// HELL, then 60 in a tutorial match.
    /// </summary>
    void UpdateHP(int dame)
    {
        if (SingletonMono<DataManager>.I.saveData.gameDifficult == GameDifficult.HELL)
        {
            dame = (int)(dame * 1.2f);
        }
        if (GameManager.I.IsTutorialMatch)
        {
            dame = (int)(dame / 2f);
        }
        HP = HP - dame;
    }
    public override void OnWin()
    {
        ChangeState(winState);
    }
    #endregion
    #region ============ Behavior when get hurted ===========
    /// <summary>
    /// Routes by hit type, with Broken going to the ultimate handler; any other type is ignored.
    /// Directional hits shake the camera and vibrate when vibration is on. The GUI hit notice
    /// checks the state after handling, so a hit absorbed by blocking does not trigger it.
    /// </summary>
    public override void OnGetHit(HitData hit, Vector3 position)
    {
        switch (hit.hitType)
        {
            case HitType.Normal:
                HandleNormalAtkHit(hit, position);
                break;
            case HitType.Hard:
                HandleHardAtkHit(hit, position);
                break;
            case HitType.Broken:
                HandleUltimateHit(hit, position);
                break;
            default:
                break;
        }
        if (hit.hitDirection != HitDirection.None)
        {
            CameraFxHandle.I.ShakeShort();
            if (SingletonMono<DataManager>.I.isVibrateOn)MMVibrationManager.Haptic(HapticTypes.LightImpact);
        }
        if (currentState.ID != StateID.BlockStateID)
        {
            InGameGUI.I.OnP1GetHit();
        }

    }
    /// <summary>
    /// Blocking takes no damage and just reloads the block state. A counter state that can counter
    /// sends the COUNTER hit back to the opponent instead of taking damage. Already in the normal
    /// hit state, the state is reloaded with the new hit rather than re-entered, so there is no
    /// exit and no AI alert.
    /// </summary>
    private void HandleNormalAtkHit(HitData hit, Vector3 position)
    {
        if (currentState.ID == StateID.BlockStateID)
        {
            currentState.ReloadState(null);
        }
        else
        {
            if (canCounterAtk && currentState.ID == StateID.CounterStateID && hit.canCounter)
            {
                HitData counterHit = GetHitData(HitDataIndexName.COUNTER);
                _oppenent.OnGetHit(counterHit, Vector3.zero);
                currentState.ReloadState(null);
                if (counterHit.hitFx != null)
                {
                    Transform fx = effectSpam.SpawnPrefab(counterHit.hitFx);
                    // Unlike hitOpponent, this offset is a single unit toward the opponent.
                    fx.position = position + GetOpDirection();
                }

            }
            else if (currentState.ID == StateID.HitNormalStateID)
            {
				UpdateHP(hit.dame);
                hitNormalState.hitData = hit;
                hitNormalState.ReloadState(null);
            }
            else
            {
				UpdateHP(hit.dame);
                hitNormalState.hitData = hit;
                ChangeState(hitNormalState);
            }
        }
    }
    /// <summary>
    /// Same order of checks as the normal handler, but using the hard hit state and spawning no
    /// counter effect.
    /// </summary>
    private void HandleHardAtkHit(HitData hit, Vector3 position)
    {
        if (currentState.ID == StateID.BlockStateID)
        {
            currentState.ReloadState(null);
        }
        else
        {
            if (canCounterAtk && currentState.ID == StateID.CounterStateID && hit.canCounter)
            {
                HitData counterHit = GetHitData(HitDataIndexName.COUNTER);
                _oppenent.OnGetHit(counterHit, Vector3.zero);
                currentState.ReloadState(null);
            }
            else if (currentState.ID == StateID.HitHardStateID)
            {
				UpdateHP(hit.dame);
                hitHardState.hitData = hit;
                hitHardState.ReloadState(null);
            }
            else
            {
				UpdateHP(hit.dame);
                hitHardState.hitData = hit;
                ChangeState(hitHardState);
            }
        }
    }
    /// <summary>
    /// Ultimate hits ignore blocking and countering, so damage always lands, and the normal hit
    /// state is used.
    /// </summary>
    private void HandleUltimateHit(HitData hit, Vector3 position)
    {
        if (currentState.ID == StateID.HitNormalStateID)
        {
			UpdateHP(hit.dame);
            hitNormalState.hitData = hit;
            hitNormalState.ReloadState(null);
        }
        else
        {
            UpdateHP(hit.dame);
            hitNormalState.hitData = hit;
            ChangeState(hitNormalState);
        }
    }
    #endregion
    #region =============MONOBEHAVIOR UPDATE ===============
    /// <summary>
    /// Pause and resume affect only the KI charge loop sound.
    /// </summary>
    public override void OnPause()
    {
        audioHandle.PauseSound(SoundIndex.KI_CHARGE_LOOP);
    }
    public override void OnResume()
    {
        audioHandle.ResumeSound(SoundIndex.KI_CHARGE_LOOP);
    }
    /// <summary>
    /// Input is read first, so ExcuseState and CheckNextState see this frame's input.
    /// CheckNextState runs last, so any transition takes effect at the end of the frame.
    /// </summary>
    private void Update()
    {
        if (isStarted) return;
        inputCtr.UpdateInput();
        currentState.ExcuseState();
        currentState.CheckNextState();
    }
    #endregion
    /// <summary>
    /// InitData must come before CreateState, whose LoadLevelPower needs the components InitData
    /// gathers.
    /// </summary>
    public override void InitFighter(CharacterInfo[] _lvPowerInfo)
    {
        inTraining = SingletonMono<GameManager>.I.gameMode == GameMode.TRANING;
        PowerInfos = _lvPowerInfo;
        hub = InGameGUI.I.p1Hub;
        InitData();
        CreateState();

    }
    /// <summary>
    /// currentPowerData and previousPowerData are read after the increment. Past the last entry of
    /// PowerInfos, the level is clamped back to the last index with no reload. The skin changes
    /// only when the animator controller value differs, and KI is kept while its threshold is
    /// updated.
    /// </summary>
    public void PowerUpLevel()
    {
        this.PowerLevel++;
        if (this.PowerLevel < this.PowerInfos.Length)
        {
            if (!this.previousPowerData.animatorController.Equals(this.currentPowerData.animatorController))
            {
                this.ChangeSkin(this.currentPowerData.animatorController);
            }
            this.superKiThreshold = this.currentPowerData.maxKI;
            int previousMaxHP = this.maxHP;
            this.maxHP = (int)(this.currentPowerData.maxHP * (SingletonMono<GameManager>.I.BoostHp ? 1.5f : 1f));
            if (SingletonMono<DataManager>.I.saveData.gameDifficult == GameDifficult.EASY)
            {
                this.maxHP = (int)(this.maxHP * 1.2f);
            }
            // HP rises by the gap between the new and previous max HP, both with the BoostHp and
            // EASY factors, so damage taken so far carries over. For example, max HP going from 1000
            // to 1500 with BoostHp gives 1500 to 2250, so HP rises by 750.
            this.HP = this.HP + (this.maxHP - previousMaxHP);
            this.attackIndex = this.currentPowerData.def;
            // The ultimate state is rebuilt because its class can differ between levels;
            // LoadAllData then loads it along with the other states.
            switch (this.currentPowerData.ultimateCustom)
            {
                case "S1":
                    this.ultimateMoveState = new PlayerUltimateMoveS1State(this);
                    break;
                case "S2":
                    this.ultimateMoveState = new PlayerUltimateMoveS2State(this);
                    break;
                case "S3":
                    this.ultimateMoveState = new PlayerUltimateMoveS3State(this);
                    break;
                default:
                    this.ultimateMoveState = new PlayerUltimateMoveState(this);
                    break;
            }
            this.LoadAllData();
            this.audioHandle.LoadAudio(this.currentPowerData.soundData);
        }
        else
        {
            this.PowerLevel = this.PowerInfos.Length - 1;
        }
    }
    /// <summary>
    /// Sets starting stats from the current power data. KI starts at the full threshold with
    /// BoostKi and at half without it, for example 80 or 40 for a threshold of 80. Max HP takes a
    /// 1.5 factor with BoostHp, then 1.2 on EASY, each truncated: 1000 becomes 1500, then 1800.
    /// </summary>
    public void LoadLevelPower()
    {
        this.ChangeSkin(this.currentPowerData.animatorController);
        this.superKiThreshold = this.currentPowerData.maxKI;
        this.KI = (SingletonMono<GameManager>.I.BoostKi ? (this.superKiThreshold / 1f) : (this.superKiThreshold / 2f));
        this.maxHP = (int)(this.currentPowerData.maxHP * (SingletonMono<GameManager>.I.BoostHp ? 1.5f : 1f));
        if (SingletonMono<DataManager>.I.saveData.gameDifficult == GameDifficult.EASY)
        {
            this.maxHP = (int)(this.maxHP * 1.2f);
        }
        this.HP = this.maxHP;
        // In survival mode, a carried-over HP above zero replaces the starting HP and is doubled
        // with BoostHp, so HP can differ from maxHP.
        if (SingletonMono<GameManager>.I.gameMode == GameMode.SURVIVAL && SingletonMono<GameManager>.I.currentHP > 0)
        {
            this.HP = SingletonMono<GameManager>.I.currentHP * (SingletonMono<GameManager>.I.BoostHp ? 2 : 1);
        }
        this.attackIndex = this.currentPowerData.def;
        this.LoadAllData();
    }
}
