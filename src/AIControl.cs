/*
 * Drives an NPC fighter's choices by holding one pending task and moving the parent NpcControl
 * between its states. IdleStateThinking turns the task into a state change, or into moving closer
 * when out of range, and ChooseNewTask fills the task when it is None. The other thinking methods
 * react from inside the move, charge, attack, block, dash and counter states. Alert flags raise
 * the chance of defensive replies until ResetAlertData clears them, and every chance check rolls
 * against percentages in the ConfigAIRecord loaded by InitData, which must run first.
 */
using UnityEngine;
using System.Collections;

public class AIControl : MonoBehaviour
{

    private NpcControl rootControl;
    private Transform myTransform;
    private MapInfo mapInfo;
    private ConfigAIRecord myLevel;
    /// <summary>
    /// None means no pending task; the next IdleStateThinking call asks ChooseNewTask to pick one.
    /// </summary>
    public TaskIndex currentTask;
    /// <summary>
    /// True while a DelayChangeState coroutine is pending, so the thinking methods return early and
    /// do not queue a second transition on top of it.
    /// </summary>
    private bool isWaitingForAction;
    /// <summary>
    /// Kept so ForceStopTask can stop the pending delayed transition.
    /// </summary>
    private IEnumerator actionCoroutine;
    /// <summary>
    /// These five flags are set by Alert and AlertUltimateMove and cleared only by ResetAlertData.
    /// </summary>
    private bool alertNormalMove;
    private bool alertUltimateMove;
    private bool alertAtkCompleted;
    private bool alertULTMove;
    private bool alertCounterAtk;

    /// <summary>
    /// Waits, then switches to nextState. In tutorial matches the wait is always 1 second, so a
    /// requested 0.05 s becomes 1 s.
    /// </summary>
    private IEnumerator DelayChangeState(BasicState nextState, float delay)
    {
        this.isWaitingForAction = true;
        float realDelay = delay;
        if (SingletonMono<GameManager>.I.IsTutorialMatch)
        {
            realDelay = 1f;
        }
        yield return new WaitForSeconds(realDelay);
        this.isWaitingForAction = false;
        this.rootControl.ChangeState(nextState);
        yield break;
    }

    private void ChangeToState (BasicState nextState)
	{
        this.rootControl.ChangeState (nextState);
	}

    /// <summary>
    /// Splits one roll of 0–99 into three bands. With atk_combo_rate 40 and atk_strong_rate 30,
    /// rolls 0–39 give WantToAtk, 40–69 give WantToStrongAtk and 70–99 give WantToCounter.
    /// </summary>
    public TaskIndex ChooseMeleeTask()
    {
        if (SingletonMono<GameManager>.I.IsTutorialMatch)
        {
            return TaskIndex.WantToAtk;
        }
        // 10000 is a multiple of 100, so every value 0–99 is equally likely.
        int roll = Random.Range(0, 10000) % 100;
        if (roll < this.myLevel.atk_combo_rate)
        {
            return TaskIndex.WantToAtk;
        }
        if (roll < this.myLevel.atk_combo_rate + this.myLevel.atk_strong_rate)
        {
            return TaskIndex.WantToStrongAtk;
        }
        return TaskIndex.WantToCounter;
    }

	/// <summary>
	/// Clears the task and cancels any queued delayed transition without changing the current
	/// state, so the queued state is never entered.
	/// </summary>
	public void ForceStopTask ()
	{
		this.currentTask = TaskIndex.None;
        if (this.isWaitingForAction)
        {
            base.StopCoroutine(this.actionCoroutine);
            this.isWaitingForAction = false;
        }
	}

	/// <summary>
	/// Unlike CompleteTask, this also returns to idle, where a new task is chosen.
	/// </summary>
	public void EndCurrentTask ()
	{
		this.currentTask = TaskIndex.None;
        this.ChangeToState (this.rootControl.idleState);
	}
    
    public void CompleteTask()
    {
        this.currentTask = TaskIndex.None;
    }

    /// <summary>
    /// Runs the same reaction checks in the same order as MoveStateThinking; at full Ki it just
    /// ends the task. If no check passes, nothing changes and the charge goes on.
    /// </summary>
    public void ChargeEnergyStateThinking(bool isMaxKi)
    {
        if (this.isWaitingForAction)
        {
            return;
        }
        if (isMaxKi)
        {
            this.EndCurrentTask();
            return;
        }
        if (this.alertNormalMove && this.WillActive(this.myLevel.defend_rate))
        {
            this.rootControl.blockState.SetBlockTime(1.5f);
            this.ChangeToState(this.rootControl.blockState);
            return;
        }
        if (this.alertUltimateMove)
        {
            if (this.rootControl.dashState.CanEnterState() && this.WillActive(this.myLevel.dash_counter_rate))
            {
                this.ChangeToState(this.rootControl.dashState);
                return;
            }
            if (this.WillActive(this.myLevel.defend_rate))
            {
                this.rootControl.blockState.SetBlockTime(3.5f);
                this.ChangeToState(this.rootControl.blockState);
                return;
            }
            if (this.rootControl.ultimateMoveState.CanEnterState() && this.WillActive(this.myLevel.super_skill_rate))
            {
                this.CurrentAction(TaskIndex.WantToUltimateMove);
                return;
            }
        }
        float distance = this.TargetDistance();
        if (this.alertAtkCompleted && distance < this.myLevel.defend_move_range && this.WillActive(this.myLevel.counter_atk_rate))
        {
            this.rootControl.blockState.SetBlockTime(1f);
            this.ChangeToState(this.rootControl.blockState);
            return;
        }
        // This is the strong-attack alert check in inverted form. The else branch runs only when
        // alertULTMove is set, the target is within defend_move_range and the
        // counter_strong_atk_rate roll passes, and it answers with WantToAtk.
        if (!this.alertULTMove || distance >= this.myLevel.defend_move_range || !this.WillActive(this.myLevel.counter_strong_atk_rate))
        {
            if (this.alertCounterAtk && distance < this.myLevel.defend_move_range && this.WillActive(this.myLevel.counter_counter_rate))
            {
                this.CurrentAction(TaskIndex.WantToStrongAtk);
                return;
            }
            if (distance < this.myLevel.defend_move_range && this.WillActive(this.myLevel.melee_rate))
            {
                this.CurrentAction(this.ChooseMeleeTask());
                return;
            }
        }
        else
        {
            this.CurrentAction(TaskIndex.WantToAtk);
        }
    }

	private float TargetDistance ()
	{
		// Full 3D distance from this transform to the opponent's transform.
		return Vector3.Distance (this.myTransform.position, this.rootControl._oppenent._trans.position);
	}

	/// <summary>
	/// Sets the task and goes to idle so that IdleStateThinking carries it out. In a tutorial match
	/// a strong attack is downgraded to a normal one.
	/// </summary>
	private void CurrentAction (TaskIndex task)
	{
		this.currentTask = task;
        if (SingletonMono<GameManager>.I.IsTutorialMatch && this.currentTask == TaskIndex.WantToStrongAtk)
        {
            this.currentTask = TaskIndex.WantToAtk;
        }
        this.rootControl.ChangeState (this.rootControl.idleState);
	}
    
	private void ChooseNewTask ()
	{
		float distance = this.TargetDistance ();
        // In a tutorial, 95 of 100 calls choose nothing, so the NPC mostly stands idle.
        if (SingletonMono<GameManager>.I.IsTutorialMatch && Random.Range(0, 100) < 95)
        {
            return;
        }
		// Transforms at full Ki when not yet at max power level, either on a transorm_rate roll or
		// at once if the opponent is already at max power level.
		if (this.rootControl.IsMaxKi () && !this.rootControl.isMaxPowerLevel && (this.WillActive (this.myLevel.transorm_rate) || this.rootControl._oppenent.isMaxPowerLevel)) {
			this.SetTask (TaskIndex.WantToTransform);
		} else if (distance > this.myLevel.melee_range) {
			// Below 30 Ki charging is certain; from 30 up to 100 it depends on charge_rate.
			if (this.rootControl.KI < 30f) {
				this.SetTask (TaskIndex.WantToChargeEnergy);
			} else if (this.rootControl.KI < 100f && this.WillActive (this.myLevel.charge_rate)) {
				this.SetTask (TaskIndex.WantToChargeEnergy);
			} else if (!this.rootControl.isMaxPowerLevel && this.WillActive (this.myLevel.transorm_rate)) {
				this.SetTask (TaskIndex.WantToTransform);
			} else if (this.WillActive (this.myLevel.melee_rate)) {
				this.SetTask (this.ChooseMeleeTask ());
			} else if (this.WillActive (this.myLevel.normal_skill_rate)) {
				this.SetTask (TaskIndex.WantToNormalMove);
			} else if (this.WillActive (this.myLevel.super_skill_rate)) {
				this.SetTask (TaskIndex.WantToUltimateMove);
			}
		} else if (this.WillActive (this.myLevel.melee_rate)) {
			this.SetTask (this.ChooseMeleeTask ());
		}
	}

	private void SetTask (TaskIndex task)
	{
		this.currentTask = task;
	}

	/// <summary>
	/// Clears the task first, then either switches to the ultimate move on a roll or restarts the
	/// dash in place.
	/// </summary>
	public void DashAtkThinging ()
	{
		if (this.isWaitingForAction) {
			return;
		}
		this.CompleteTask ();
		if (this.rootControl.ultimateMoveState.CanEnterState () && this.WillActive (this.myLevel.super_skill_rate)) {
			this.CurrentAction (TaskIndex.WantToUltimateMove);
		} else if (this.rootControl.dashState.CanEnterState ()) {
			this.rootControl.dashState.ResetDash ();
		}
	}

	/// <summary>
	/// Reaction checks come first. Only after they all fail does the NPC approach the target or
	/// start the task's attack.
	/// </summary>
	public void MoveStateThinking ()
	{
		if (this.isWaitingForAction) {
			return;
		}
		if (this.alertNormalMove && this.WillActive (this.myLevel.defend_rate)) {
			this.rootControl.blockState.SetBlockTime (1.5f);
			this.ChangeToState (this.rootControl.blockState);
			return;
		}
		if (this.alertUltimateMove) {
			if (this.rootControl.dashState.CanEnterState () && this.WillActive (this.myLevel.dash_counter_rate)) {
				this.ChangeToState (this.rootControl.dashState);
				return;
			}
			if (this.WillActive (this.myLevel.defend_rate)) {
				this.rootControl.blockState.SetBlockTime (3.5f);
				this.ChangeToState (this.rootControl.blockState);
				return;
			}
			if (this.rootControl.ultimateMoveState.CanEnterState () && this.WillActive (this.myLevel.super_skill_rate)) {
				this.CurrentAction (TaskIndex.WantToUltimateMove);
				return;
			}
		}
		float distance = this.TargetDistance ();
		if (this.alertAtkCompleted && distance < this.myLevel.defend_move_range && this.WillActive (this.myLevel.counter_atk_rate)) {
			this.rootControl.blockState.SetBlockTime (1f);
			this.ChangeToState (this.rootControl.blockState);
			return;
		}
		if (this.alertULTMove && distance < this.myLevel.defend_move_range && this.WillActive (this.myLevel.counter_strong_atk_rate)) {
			this.CurrentAction (TaskIndex.WantToAtk);
			return;
		}
		if (this.alertCounterAtk && distance < this.myLevel.defend_move_range && this.WillActive (this.myLevel.counter_counter_rate)) {
			this.CurrentAction (TaskIndex.WantToStrongAtk);
			return;
		}
		// Inside melee_range movement stops. A WantToStrongAtk task is not fired here but ends,
		// returning to idle.
		if (distance < this.myLevel.melee_range) {
			this.rootControl.moveState.moveDirection = Vector2.zero;
			if (this.currentTask == TaskIndex.WantToAtk) {
				this.ChangeToState (this.rootControl.atkComboState [0]);
			} else if (this.currentTask == TaskIndex.WantToCounter) {
				this.ChangeToState (this.rootControl.counterState);
			} else {
				this.EndCurrentTask ();
			}
		} else if (distance < this.myLevel.strong_atk_range) {
			if (this.currentTask == TaskIndex.WantToStrongAtk) {
				this.rootControl.moveState.moveDirection = Vector2.zero;
				this.ChangeToState (this.rootControl.superMoveState);
			} else {
				this.rootControl.moveState.moveDirection = (Vector2)this.rootControl.GetOpDirection ();
			}
		} else {
			this.rootControl.moveState.moveDirection = (Vector2)this.rootControl.GetOpDirection ();
		}
	}

	/// <summary>
	/// comboIndex below 3 leads to atkComboState[comboIndex + 1], so the array needs at least four
	/// entries. A hit chains to the next strike at once. A blocked hit may switch to a strong
	/// attack, otherwise the next strike follows after 0.05 s. A miss may stop, otherwise the next
	/// strike follows after 0.1 s.
	/// </summary>
	public void AtkComboThinking (int comboIndex, bool isHitOp, bool isHitGuard)
	{
		if (this.isWaitingForAction) {
			return;
		}
		if (SingletonMono<GameManager>.I.IsTutorialMatch) {
			// Going idle with no task ends the combo after every strike in a tutorial match.
			this.CurrentAction (TaskIndex.None);
			return;
		}
		if (comboIndex < 3) {
			if (isHitOp) {
				this.ChangeToState (this.rootControl.atkComboState [comboIndex + 1]);
			} else if (isHitGuard) {
				if (this.WillActive (this.myLevel.counter_block_rate)) {
					this.CurrentAction (TaskIndex.WantToStrongAtk);
				} else {
					this.actionCoroutine = this.DelayChangeState (this.rootControl.atkComboState [comboIndex + 1], 0.05f);
					base.StartCoroutine (this.actionCoroutine);
				}
			} else if (this.WillActive (this.myLevel.stop_atk_rate)) {
				this.EndCurrentTask ();
			} else {
				this.actionCoroutine = this.DelayChangeState (this.rootControl.atkComboState [comboIndex + 1], 0.1f);
				base.StartCoroutine (this.actionCoroutine);
			}
		} else if (isHitOp && this.rootControl.dashState.CanEnterState () && this.WillActive (this.myLevel.dash_atk_combo_rate)) {
			this.actionCoroutine = this.DelayChangeState (this.rootControl.dashState, 0.2f);
			base.StartCoroutine (this.actionCoroutine);
		} else {
			this.CompleteTask ();
		}
	}
    
    /// <summary>
    /// An opponent's finished attack shortens the block to 0.4 s. A block_counter_rate roll in
    /// melee range then answers with a new melee task.
    /// </summary>
    public void BlockStateThinking()
    {
        if (this.alertAtkCompleted)
        {
            this.rootControl.blockState.SetBlockTime(0.4f);
        }
        float distance = this.TargetDistance();
        if (distance < this.myLevel.melee_range && this.WillActive(this.myLevel.block_counter_rate))
        {
            this.CurrentAction(this.ChooseMeleeTask());
        }
    }

	public void NormalMoveThinging ()
	{
		// Uses a fixed 60% chance rather than a configured rate.
		if (this.rootControl.normalMoveState.CanEnterState () && this.WillActive (60)) {
			this.rootControl.normalMoveState.ResetMove ();
		} else {
			this.EndCurrentTask ();
		}
	}

	public void StrongAtkThinging ()
	{
		if (this.rootControl.dashState.CanEnterState () && this.WillActive (this.myLevel.dash_atk_strong_rate)) {
			this.ChangeToState (this.rootControl.dashState);
		} else {
			this.EndCurrentTask ();
		}
	}

	public void CounterThinging ()
	{
		float distance = this.TargetDistance ();
		// In melee range the counter is followed by a normal attack; farther away it may dash in
		// or end the task.
		if (distance < this.myLevel.melee_range) {
			this.CurrentAction (TaskIndex.WantToAtk);
		} else if (this.rootControl.dashState.CanEnterState () && this.WillActive (this.myLevel.dash_atk_counter_rate)) {
			this.ChangeToState (this.rootControl.dashState);
		} else {
			this.EndCurrentTask ();
		}
	}

	public void ResetAlertData ()
	{
		// A chained assignment that sets all five alert flags to false.
		this.alertNormalMove = (this.alertUltimateMove =
                (this.alertAtkCompleted = (this.alertULTMove = (this.alertCounterAtk = false))));
	}

	public void AlertUltimateMove ()
	{
		this.alertUltimateMove = true;
	}

	/// <summary>
	/// Must run before any thinking method, since all of them read rootControl, myTransform or
	/// myLevel. GetComponentInParent also searches this GameObject itself.
	/// </summary>
	public void InitData ()
	{
		this.myTransform = base.transform;
		this.mapInfo = GameObject.FindGameObjectWithTag ("MAP").GetComponent <MapInfo> ();
		this.rootControl = base.GetComponentInParent <NpcControl> ();
		this.currentTask = TaskIndex.None;
		// The AI record is chosen by the enemy AI level the GameManager reports.
		int enemyAILevel = SingletonMono<GameManager>.I.GetEnemyAILevel ();
		this.myLevel = ConfigDataManager.configAI.GetRecord (enemyAILevel);
    }

	/// <summary>
	/// Maps one StateID to one flag and ignores any other ID. The ultimate-move flag is set through
	/// AlertUltimateMove instead.
	/// </summary>
	public void Alert (StateID stateID)
	{
		if (stateID == StateID.AtkComboStateID) {
			this.alertAtkCompleted = true;
			return;
		}
		if (stateID == StateID.SuperMoveStateID) {
			this.alertULTMove = true;
			return;
		}
		if (stateID == StateID.CounterStateID) {
			this.alertCounterAtk = true;
			return;
		}
		if (stateID == StateID.NormalMoveStateID) {
			this.alertNormalMove = true;
		}
	}

	/// <summary>
	/// Returns at once in training or while a delayed transition is pending. If the opponent is
	/// dead it switches to the win state.
	/// </summary>
	public void IdleStateThinking ()
	{
		if (this.rootControl.isTraining) {
			return;
		}
		if (this.isWaitingForAction) {
			return;
		}
		if (this.rootControl._oppenent.isDead) {
			this.rootControl.ChangeState (this.rootControl.winState);
		} else {
			if (this.currentTask == TaskIndex.None) {
				// Choosing a task uses up this call; the task is acted on at the next call.
				this.ChooseNewTask ();
				return;
			}
			float distance = this.TargetDistance ();
			// Both transforming and charging go through chargeEnergyState.
			if (this.currentTask == TaskIndex.WantToTransform || this.currentTask == TaskIndex.WantToChargeEnergy) {
				this.ChangeToState (this.rootControl.chargeEnergyState);
			} else if (this.currentTask == TaskIndex.WantToAtk) {
				if (distance < this.myLevel.melee_range) {
					// Melee attacks start after the configured action_delay through the shared
					// coroutine; when out of range the NPC moves closer first.
					this.actionCoroutine = this.DelayChangeState (this.rootControl.atkComboState [0], this.myLevel.action_delay);
					base.StartCoroutine (this.actionCoroutine);
				} else {
					this.ChangeToState (this.rootControl.moveState);
				}
			} else if (this.currentTask == TaskIndex.WantToStrongAtk) {
				if (distance < this.myLevel.strong_atk_range) {
					this.actionCoroutine = this.DelayChangeState (this.rootControl.superMoveState, this.myLevel.action_delay);
					base.StartCoroutine (this.actionCoroutine);
				} else {
					this.ChangeToState (this.rootControl.moveState);
				}
			} else if (this.currentTask == TaskIndex.WantToCounter) {
				if (distance < this.myLevel.melee_range) {
					this.actionCoroutine = this.DelayChangeState (this.rootControl.counterState, this.myLevel.action_delay);
					base.StartCoroutine (this.actionCoroutine);
				} else {
					this.ChangeToState (this.rootControl.moveState);
				}
			} else if (this.currentTask == TaskIndex.WantToUltimateMove) {
				// If the ultimate or normal move cannot be entered yet, the NPC charges energy
				// instead.
				if (this.rootControl.ultimateMoveState.CanEnterState ()) {
					this.ChangeToState (this.rootControl.ultimateMoveState);
				} else {
					this.ChangeToState (this.rootControl.chargeEnergyState);
				}
			} else if (this.currentTask == TaskIndex.WantToNormalMove) {
				if (this.rootControl.normalMoveState.CanEnterState ()) {
					this.ChangeToState (this.rootControl.normalMoveState);
				} else {
					this.ChangeToState (this.rootControl.chargeEnergyState);
				}
			}
		}
	}

	/// <summary>
	/// Treats rate as a percentage. A rate of 0 is never true and 100 or more always is; with rate
	/// 25, rolls 0–24 return true.
	/// </summary>
	public bool WillActive (int rate)
	{
		bool result = false;
		int roll = Random.Range (0, 10000) % 100;
		if (roll < rate)
		{
			result = true;
		}
		return result;
	}
}
