/*
 * Ultimate-move fight state that can only be entered with enough KI. Entering spends that KI,
 * faces the enemy and plays the charge animation; each frame then advances the timer and alerts
 * the opponent while the charge window is open. The state returns to idle after the end time
 * unless an ultimate hit is flagged. On exit it starts the stored skill if there is one and it has
 * not started, clears the dash flag and cancels vibration.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class UltimateMoveS1State : IFightState
{
	private PlayerControl _parent;

	private float _runStateTime;

	private UltimateMoveS1Data stateData;

	private bool isSpawnProjectile;

	private BaseSkill superSkill;

	private Vector3 atkDirection;

	private bool hitUltimateMove;

	private bool mIsStartSkill;

	public override void ReloadState(ReloadStateParam reloadData)
	{
		if (reloadData != null)
		{
			// The cast result is used without a null check, so any non-null reload parameter here
			// has to be a SuperSkillReloadParam.
			SuperSkillReloadParam superSkillReloadParam = reloadData as SuperSkillReloadParam;
			if (superSkillReloadParam.isLosehitFight)
			{
				SingletonMono<InGameGUI>.I.pushBtn.SetActive(false);
				_parent.OnGetHit(_parent.GetHitData(HitDataIndexName.ULTIMATE_MOVE_0_END_FORCE), Vector3.zero);
			}
		}
	}

	public override void EnterState()
	{
		_parent.ForceFacingEnemy();
		_parent.KI -= stateData.kiCost;
		_parent.audioHandle.PlaySound(SoundIndex.AudioSkill);
		_parent.animator.Play(AnimationIndex.eAnimationIndex.CHARGE_ULTIMATE_MOVE_1, stateData.animationName);
		atkDirection = _parent.GetOpDirection();
		_runStateTime = 0f;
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
		if (_runStateTime < stateData.chargeEnergyTime && !_parent.canBeDashAtk)
		{
			_parent._oppenent.AlertUltimateMove();
			_parent.canBeDashAtk = true;
		}
		_runStateTime += Time.deltaTime;
	}

	public override bool CanEnterState()
	{
		return _parent.KI >= stateData.kiCost;
	}

	public override void ExitState()
	{
		if (!mIsStartSkill && superSkill != null)
		{
			// The flag is set before StartSkill, so the skill starts at most once per entry;
			// EnterState resets the flag.
			mIsStartSkill = true;
			superSkill.StartSkill(_parent);
		}
		_parent.canBeDashAtk = false;
		MoreMountains.NiceVibrations.MMVibrationManager.AndroidCancelVibrations();
	}

	public override void CheckNextState()
	{
		if (!hitUltimateMove && _runStateTime > stateData.endTime)
		{
			_parent.ChangeState(_parent.idleState);
		}
	}
}
