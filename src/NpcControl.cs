/*
 * Drives a computer-controlled fighter as a state machine, with one state object per action (idle,
 * move, combo attacks, block, counter, special moves, hit reactions, death, win). InitFighter must
 * run first: it caches scene components, builds every state, applies the current power level's
 * stats and leaves a NullState in place, so StartFight can switch to idle. Each frame Update runs
 * the current state, lets it pick the next one, then clears the AI's alert data. Hits flow from
 * hitOpponent on the attacker to OnGetHit on the target, which picks a normal, hard or broken
 * reaction. PowerUpLevel moves to the next power entry and reloads the stats and states that
 * depend on it.
 */
using System;
using UnityEngine;

public class NpcControl : BaseCharacter
{
	/// <summary>
	/// State instances are created once in InitState and reused, so ChangeState and ReloadState
	/// always act on the same objects.
	/// </summary>
	public NPCIdleState idleState;
	public NPCMoveState moveState;
	/// <summary>
	/// Holds six slots, of which InitState and LoadData fill and load only indices 0 to 3.
	/// </summary>
	public NPCAtkComboState[] atkComboState;
	/// <summary>
	/// Written only by SetAtkIndex.
	/// </summary>
	private int atkIndex;
	public NPCDashState dashState;
	public NPCBlockState blockState;
	public NPCCounterState counterState;
	public NPCChargeEnergyState chargeEnergyState;
	public NPCNormalMoveState normalMoveState;
	public NPCUltimateMoveState ultimateMoveState;
	public NPCSuperMoveState superMoveState;
	public NPCHitNormalState hitNormalState;
	public NPCHitHardState hitHardState;
	public NPCDeadState deadState;
	public NPCWinState winState;
	[HideInInspector]
	public AIControl aiControl;

	/// <summary>
	/// Applies the current power entry: KI starts at half the threshold and HP is full. HELL
	/// scaling comes before the tutorial quarter, so a maxHP of 1000 becomes 1200, then 300 in a
	/// tutorial.
	/// </summary>
	public void LoadLevelPower()
	{
		this.LoadAnimator(this.currentPowerData.animatorController);
		this.superKiThreshold = this.currentPowerData.maxKI;
		this.KI = this.superKiThreshold / 2f;
		this.maxHP = this.currentPowerData.maxHP;
		// The int cast truncates, so 1001 gives (int)1201.2 = 1201.
		if (SingletonMono<DataManager>.I.saveData.gameDifficult == GameDifficult.HELL)
		{
			this.maxHP = (int)(this.maxHP * 1.2f);
		}
		if (SingletonMono<GameManager>.I.IsTutorialMatch)
		{
			this.maxHP /= 4;
		}
		this.HP = this.maxHP;
		this.attackIndex = this.currentPowerData.def;
		// Runs after the stats are set, because each state loads its own data from the same power
		// entry.
		this.LoadData();
	}
    public Vector3 GetOpDirection()
	{
		return (this._oppenent._trans.position - this._trans.position).normalized;
	}

	/// <summary>
	/// Order matters: AddReferences caches the animator, effects and transforms that InitState and
	/// LoadLevelPower use.
	/// </summary>
	public override void InitFighter(CharacterInfo[] _lvPowerInfo)
	{
		this.inTraining = (SingletonMono<GameManager>.I.gameMode == GameMode.TRANING);
		this.PowerInfos = _lvPowerInfo;
		this.hub = SingletonMono<InGameGUI>.I.p2Hub;
		this.aiControl = base.GetComponent<AIControl>();
		this.aiControl.InitData();
        this.AddReferences();
        // InitState ends by setting a NullState, so the first ChangeState in StartFight has
        // something to exit.
        this.InitState();
	}

	public override void StartFight()
	{
		this.ChangeState(this.idleState);
		// The body's collider size is passed to the effect spawner once the fight starts.
		this.effectSpam.SetBodySize(this.CachedTransform.GetComponent<BoxCollider2D>().size);
	}
	/// <summary>
	/// Flips BODY's x scale toward the opponent. On the ground the rotation is kept level; in the
	/// air BODY's right axis points along the line to the opponent. On the left side that vector is
	/// reversed, because the -1 x scale already mirrors it.
	/// </summary>
	public void UpdateFacingEnemy()
	{
		Vector3 directionToMove;
		if (this._oppenent._trans.position.x > this._trans.position.x)
		{
			this.isFacingRight = true;
			this.CachedTransform.localScale = new Vector3(1f, 1f, 1f);
			if (this.moveHandler.isGrounded)
			{
				directionToMove = Vector3.right;
			}
			else
			{
				directionToMove = this._oppenent._trans.position - this._trans.position;
				directionToMove.Normalize();
			}
		}
		else
		{
			this.isFacingRight = false;
			this.CachedTransform.localScale = new Vector3(-1f, 1f, 1f);
			if (this.moveHandler.isGrounded)
			{
				directionToMove = Vector3.right;
			}
			else
			{
				directionToMove = this._trans.position - this._oppenent._trans.position;
				directionToMove.Normalize();
			}
		}
		this.CachedTransform.right = directionToMove;
	}
    /// <summary>
    /// Picks the ultimate-move state class from the ultimateCustom code, using the base class for
    /// any other value, including null.
    /// </summary>
    private void InitState()
    {
        this.idleState = new NPCIdleState(this);
        this.moveState = new NPCMoveState(this);
        this.atkComboState = new NPCAtkComboState[6];
        for (int i = 0; i < 4; i++)
        {
            this.atkComboState[i] = new NPCAtkComboState(this, i);
        }
        this.dashState = new NPCDashState(this);
        this.blockState = new NPCBlockState(this);
        this.counterState = new NPCCounterState(this);
        this.chargeEnergyState = new NPCChargeEnergyState(this);
        this.normalMoveState = new NPCNormalMoveState(this);
        if (this.currentPowerData.ultimateCustom == "S1")
        {
            this.ultimateMoveState = new NPCUltimateMoveS1State(this);
        }
        else if (this.currentPowerData.ultimateCustom == "S2")
        {
            this.ultimateMoveState = new NPCUltimateMoveS2State(this);
        }
        else if (this.currentPowerData.ultimateCustom == "S3")
        {
            this.ultimateMoveState = new NPCUltimateMoveS3State(this);
        }
        else
        {
            this.ultimateMoveState = new NPCUltimateMoveState(this);
        }
        this.superMoveState = new NPCSuperMoveState(this);
        this.hitNormalState = new NPCHitNormalState(this);
        this.hitHardState = new NPCHitHardState(this);
        this.deadState = new NPCDeadState(this);
        this.winState = new NPCWinState(this);
        // Stats and state data are loaded only after every state exists, since LoadData calls
        // LoadData on each of them.
        this.LoadLevelPower();
        this.currentState = new NullState();
    }

	/// <summary>
	/// Names the GameObject after the fighter, uses the BODY child as the transform that is flipped
	/// and rotated, and adds an empty child of BODY at its origin as the spawn reference for
	/// CalculatorSpawnPosition.
	/// </summary>
	private void AddReferences()
	{
		base.gameObject.name = "NPC_" + this.currentPowerData.fighterName;
		this._trans = base.transform;
		this.CachedTransform = this._trans.Find("BODY");
		GameObject newGO = new GameObject();
		newGO.transform.SetParent(this.CachedTransform);
		newGO.transform.localPosition = Vector3.zero;
		newGO.transform.localScale = Vector3.one;
		this.SpawnTransform = newGO.transform;
		this.effectSpam = base.GetComponent<FighterEffectSpam>();
		this.effectSpam.Init();
		// These two fighter names get extra effects from the effect spawner.
		if (this.currentPowerData.fighterName == "Ultra Instinct Goku" || this.currentPowerData.fighterName == "Ultra Instinct Vegeta")
		{
			this.effectSpam.AddUltraFX();
		}
		this.audioHandle = base.GetComponent<AudioHandle>();
		this.audioHandle.InitAudio(this.currentPowerData.soundData);
		this.ghostEffect = base.GetComponentInChildren<GhostEffect>();
		this.animator = base.GetComponent<SpineAnimator>();
		this.moveHandler = base.GetComponent<FighterMoveController2D>();
		this.CachedTransform.Find("SPRITE").localScale = new Vector3(15f, 15f, 1f);
		Vector3 localScale = this.CachedTransform.localScale;
		// Keeps the sign of each x and y scale but sets its size to 1, so (-2, 3, 1) becomes (-1,
		// 1, 1) and only the facing flip remains.
		this.CachedTransform.localScale = new Vector3(localScale.x / Mathf.Abs(localScale.x) * 1f, localScale.y / Mathf.Abs(localScale.y) * 1f, localScale.z);
	}
    /// <summary>
    /// Reloads data for the states that have a LoadData step; block, charge, hit, dead and win are
    /// not called here. Then it registers the hit effect prefab of every hit entry that has one
    /// with the effect spawner.
    /// </summary>
    private void LoadData()
	{
		this.idleState.LoadData();
		this.moveState.LoadData();
		for (int i = 0; i < 4; i++)
		{
			this.atkComboState[i].LoadData();
		}
		this.dashState.LoadData();
		this.superMoveState.LoadData();
		this.counterState.LoadData();
		this.normalMoveState.LoadData();
		this.ultimateMoveState.LoadData();
		for (int j = this.currentPowerData.hitDataList.Length, i = 0; i < j; i++)
		{
			if (this.currentPowerData.hitDataList[i].hitFx != null)
			{
				this.effectSpam.AddNewPrefab(this.currentPowerData.hitDataList[i].hitFx, 1, 10);
			}
		}
	}
    /// <summary>
    /// When grounded, attacks go straight along the facing side; when airborne they aim directly at
    /// the opponent.
    /// </summary>
    public Vector3 GetAtkDirection()
	{
		if (this.moveHandler.isGrounded)
		{
			if (this.isFacingRight)
			{
				return this._trans.right;
			}
			return -this._trans.right;
		}
		else
		{
			return (this._oppenent._trans.position - this._trans.position).normalized;
		}
	}
	/// <summary>
	/// Runs once only. In SURVIVAL mode, while the survival check says the run is not over, the
	/// next enemy is shown; otherwise the opponent wins and the battle ends.
	/// </summary>
	public override void OnDead()
	{
		if (this._isDead)
		{
			return;
		}
		if (SingletonMono<GameManager>.I.gameMode == GameMode.SURVIVAL && !SingletonMono<GameManager>.I.CheckEndSurvivalMode())
		{
			SingletonMono<InGameGUI>.I.ActShowNewEnemy();
		}
		else
		{
			this._oppenent.OnWin();
			SingletonMono<InGameManager>.I.BattleEnd(true);
			SingletonMono<InGameGUI>.I.ActEndFight(true);
		}
		// Must come before base.OnDead, because ChangeState does nothing once _isDead is set.
		this.ChangeState(this.deadState);
		base.OnDead();
	}
	/// <summary>
	/// Called on the attacker when a hit lands. A super move does nothing against an opponent in a
	/// combo attack. A counter that applies gets no local feedback. A block that the hit cannot
	/// break reloads the current state and, only during a combo, plays block effects. Any other
	/// case plays the hit effect and sound. In all cases that are not skipped, the opponent's
	/// OnGetHit runs last.
	/// </summary>
	public override void hitOpponent(Vector3 position)
	{
		if (stateID == StateID.SuperMoveStateID && this._oppenent.stateID == StateID.AtkComboStateID)
		{
			return;
		}
		HitData hitData = this.GetHitData(this.currentHitIndex);
		if (this._oppenent.canCounterAtk && this._oppenent.stateID == StateID.CounterStateID && hitData.canCounter)
		{
			// The opponent counters this hit: no block or hit feedback here.
		}
		else if (this._oppenent.stateID == StateID.BlockStateID && !hitData.canBreakBlock)
		{
			AtkReloadParam atkVarsParam = new AtkReloadParam(false, true);
			this.currentState.ReloadState(atkVarsParam);
			if (this.stateID == StateID.AtkComboStateID)
			{
				this.effectSpam.SpawnBlockFX(position);
				this.audioHandle.PlaySound(SoundIndex.HIT_3);
			}
		}
		else
		{
			if (hitData == null)
			{
				Debug.LogError(this.currentHitIndex);
			}
			if (hitData.hitFx != null)
			{
				Transform transform = this.effectSpam.SpawnPrefab(hitData.hitFx);
				// The effect is moved 10 units along the direction toward the opponent.
				transform.position = position + this.GetOpDirection() * 10f;
			}
			this.audioHandle.PlaySound(hitData.hitSound);
			if (this.stateID == StateID.AtkComboStateID)
			{
				AtkReloadParam atkVarsParam = new AtkReloadParam(true, false);
				this.currentState.ReloadState(atkVarsParam);
			}
		}
		// A SUPER_ATK_PUSH hit also reloads the current state, whatever branch ran above.
		if (this.currentHitIndex == HitDataIndexName.SUPER_ATK_PUSH)
		{
			this.currentState.ReloadState(null);
		}
		this._oppenent.OnGetHit(hitData, position);
	}
	public override void OnWin()
	{
		this.ChangeState(this.winState);
	}
    public override void OnPause()
    {
        this.audioHandle.PauseSound(SoundIndex.KI_CHARGE_LOOP);
    }
	public override void OnResume()
	{
		this.audioHandle.ResumeSound(SoundIndex.KI_CHARGE_LOOP);
	}
	public Vector3 GetSkillDirection()
	{
		return (this._oppenent._trans.position - this._trans.position).normalized;
	}
	/// <summary>
	/// Moves the spawn child to the given local offset under BODY and returns its world position,
	/// so the offset follows BODY's flip and rotation.
	/// </summary>
	public Vector3 CalculatorSpawnPosition(Vector3 offset)
	{
		this.SpawnTransform.localPosition = offset;
		return this.SpawnTransform.position;
	}
	/// <summary>
	/// The GUI check reads the state after the reaction has run, so a block that is still active
	/// suppresses the P2 hit notice.
	/// </summary>
	public override void OnGetHit(HitData hit, Vector3 position)
	{
		if (hit.hitType == HitType.Normal)
		{
			this.HitNormal(hit, position);
		}
		else if (hit.hitType == HitType.Hard)
		{
			this.HitHard(hit, position);
		}
		else if (hit.hitType == HitType.Broken)
		{
			this.HitBroken(hit, position);
		}
		if (hit.hitDirection != HitDirection.None)
		{
			SingletonMono<CameraFxHandle>.I.ShakeShort();
		}
		if (currentState.ID != StateID.BlockStateID)
		{
			SingletonMono<InGameGUI>.I.OnP2GetHit();
		}
	}
	/// <summary>
	/// Raises the power level. Past the last entry it clamps to the last index and changes nothing
	/// else. Otherwise the HP gain equals the maxHP gain, so damage taken is kept: HP 600 of 1000
	/// becomes 1100 of 1500.
	/// </summary>
	public void PowerUpLevel()
	{
		this.PowerLevel++;
		if (this.PowerLevel < this.PowerInfos.Length)
		{
			// The skin is reloaded only when the animator path differs from the previous level's
			// path.
			if (!this.previousPowerData.animatorController.Equals(this.currentPowerData.animatorController))
			{
				this.LoadAnimator(this.currentPowerData.animatorController);
			}
			this.superKiThreshold = this.currentPowerData.maxKI;
			this.KI = this.KI;
			int previousMaxHP = this.maxHP;
			this.maxHP = this.currentPowerData.maxHP;
			if (SingletonMono<DataManager>.I.saveData.gameDifficult == GameDifficult.HELL)
			{
				this.maxHP = (int)(this.maxHP * 1.2f);
			}
			if (SingletonMono<GameManager>.I.IsTutorialMatch)
			{
				this.maxHP /= 4;
			}
			this.HP += this.maxHP - previousMaxHP;
			this.attackIndex = this.currentPowerData.def;
			if (this.currentPowerData.ultimateCustom == "S1")
			{
				this.ultimateMoveState = new NPCUltimateMoveS1State(this);
			}
			else if (this.currentPowerData.ultimateCustom == "S2")
			{
				this.ultimateMoveState = new NPCUltimateMoveS2State(this);
			}
			else if (this.currentPowerData.ultimateCustom == "S3")
			{
				this.ultimateMoveState = new NPCUltimateMoveS3State(this);
			}
			else
			{
				this.ultimateMoveState = new NPCUltimateMoveState(this);
			}
			this.LoadData();
			this.audioHandle.LoadAudio(this.currentPowerData.soundData);
		}
		else
		{
			this.PowerLevel = this.PowerInfos.Length - 1;
		}
	}
    /// <summary>
    /// Runs the current state, then lets it choose a transition, then clears the alert data the AI
    /// gathered this frame.
    /// </summary>
    private void Update()
	{
        this.currentState.ExcuseState();
		this.currentState.CheckNextState();
		this.aiControl.ResetAlertData();
	}
	public override void AlertAI(StateID stateID)
	{
		this.aiControl.Alert(stateID);
	}
	public override void AlertUltimateMove()
	{
		this.aiControl.AlertUltimateMove();
	}
	/// <summary>
	/// A block absorbs the hit with no HP loss. A counter that applies sends the COUNTER hit back
	/// to the opponent. Repeated hits during a normal hit reaction restart it in place instead of
	/// re-entering it.
	/// </summary>
	private void HitNormal(HitData hitData, Vector3 position)
	{
		if (this.currentState.ID == StateID.BlockStateID)
		{
			this.currentState.ReloadState(null);
			return;
		}
		if (this.canCounterAtk && this.currentState.ID == StateID.CounterStateID && hitData.canCounter)
		{
			HitData counterHit = this.GetHitData(HitDataIndexName.COUNTER);
			this._oppenent.OnGetHit(counterHit, Vector3.zero);
			this.currentState.ReloadState(null);
			if (counterHit.hitFx != null)
			{
				Transform transform = this.effectSpam.SpawnPrefab(counterHit.hitFx);
				transform.position = position + this.GetOpDirection();
			}
		}
		else if (this.currentState.ID == StateID.HitNormalStateID)
		{
			this.HandleHitHP(hitData.dame);
			this.hitNormalState.hitData = hitData;
			this.hitNormalState.ReloadState(null);
		}
		else
		{
			this.HandleHitHP(hitData.dame);
			this.hitNormalState.hitData = hitData;
			this.ChangeState(this.hitNormalState);
		}
	}
	/// <summary>
	/// Same rules as HitNormal, except that a counter spawns no effect and hard hits use the
	/// hard-hit state.
	/// </summary>
	private void HitHard(HitData hitData, Vector3 position)
	{
		if (this.currentState.ID == StateID.BlockStateID)
		{
			this.currentState.ReloadState(null);
			return;
		}
		if (this.canCounterAtk && this.currentState.ID == StateID.CounterStateID && hitData.canCounter)
		{
			HitData counterHit = this.GetHitData(HitDataIndexName.COUNTER);
			this._oppenent.OnGetHit(counterHit, Vector3.zero);
			this.currentState.ReloadState(null);
			return;
		}
		if (this.currentState.ID == StateID.HitHardStateID)
		{
			this.HandleHitHP(hitData.dame);
			this.hitHardState.hitData = hitData;
			this.hitHardState.ReloadState(null);
		}
		else
		{
			this.HandleHitHP(hitData.dame);
			this.hitHardState.hitData = hitData;
			this.ChangeState(this.hitHardState);
		}
	}
	/// <summary>
	/// Broken hits skip the block and counter checks and always use the normal hit reaction.
	/// </summary>
	private void HitBroken(HitData hitData, Vector3 position)
	{
		if (this.currentState.ID == StateID.HitNormalStateID)
		{
			this.HandleHitHP(hitData.dame);
			this.hitNormalState.hitData = hitData;
			this.hitNormalState.ReloadState(null);
		}
		else
		{
			this.HandleHitHP(hitData.dame);
			this.hitNormalState.hitData = hitData;
			this.ChangeState(this.hitNormalState);
		}
	}

	public void SetAtkIndex(int index)
	{
		this.atkIndex = index;
	}
	private void HandleHitHP(int dameVal)
	{
		// BoostPower scales damage by 1.3, so 10 damage becomes 13.
		this.HP -= Mathf.RoundToInt(dameVal * ((!SingletonMono<GameManager>.I.BoostPower)?1f:1.3f));
	}
    private void LoadAnimator(string path)
	{
		this.animator.ChangeSkin(path);
	}
	public void RecoveryKI()
	{
		this.KI += 5f;
	}
	/// <summary>
	/// Unlike UpdateFacingEnemy, aims at the opponent even on the ground and leaves isFacingRight
	/// unchanged.
	/// </summary>
	public void ForceFacingEnemy()
	{
		Vector3 directionToMove;
		if (this._oppenent._trans.position.x > this._trans.position.x)
		{
			this.CachedTransform.localScale = new Vector3(1f, 1f, 1f);
			directionToMove = this._oppenent._trans.position - this._trans.position;
		}
		else
		{
			this.CachedTransform.localScale = new Vector3(-1f, 1f, 1f);
			directionToMove = this._trans.position - this._oppenent._trans.position;
		}
		directionToMove.Normalize();
		this.CachedTransform.right = directionToMove;
	}
    public void StopFacingEnemy()
	{
		// Resets rotation only; the x-scale flip stays as it was.
		this.CachedTransform.right = Vector3.right;
	}
	public bool IsMaxKi()
	{
		// Uses exact float equality, so this is true only if KI holds exactly the threshold value.
		return this.KI == this.superKiThreshold;
	}

    /// <summary>
    /// Exits the old state before entering the new one, and ignores every request once dead, so the
    /// dead state stays in place.
    /// </summary>
    public void ChangeState(BasicState nextState)
	{
		if (this._isDead)
		{
			return;
		}
		this.currentState.ExitState();
		this.currentState = nextState;
		this.currentState.EnterState();
	}
	
}
