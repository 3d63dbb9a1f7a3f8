/*
 * Charges ki while the state is active. On the first update after entry, it shakes the camera,
 * plays the charge animation and shows the aura. The aura's ground variant and colour come from
 * the current power data. Pressing block leaves for the counter state, and exit always hides both
 * aura effects.
 */
using UnityEngine;

public class ChargeKiState : ActionState
{
	private PlayerControl _parent;

	private bool isActiveCharge;

	private float waitTime = 0.8f;

	private bool isMaxKi;

	public override void ExcuseState()
	{
		if (!isMaxKi && !isActiveCharge && waitTime < 628f)
		{
			// isActiveCharge limits the shake, charge animation and aura setup to one run per entry.
			isActiveCharge = true;
			SingletonMono<CameraFxHandle>.I.ShakeShort();
			_parent.animator.Play(AnimationIndex.eAnimationIndex.CHARGE);
			_parent.effectSpam.ShowAuraTranform(false);
			_parent.effectSpam.ShowAura(true, _parent.moveHandler.isGrounded, _parent.currentPowerData.kiColor);
			waitTime -= Time.deltaTime;
		}
	}

	public override void EnterState()
	{
		isMaxKi = false;
		isActiveCharge = false;
		// If entry finds ki already at its maximum and the power level maxed, the player just
		// idles and the charge setup in ExcuseState is skipped.
		if (_parent.KI >= _parent.currentPowerData.maxKI && _parent.isMaxPowerLevel)
		{
			isMaxKi = true;
			_parent.animator.Play(AnimationIndex.eAnimationIndex.IDLE);
		}
	}

	public override void CheckNextState()
	{
		if (_parent.inputCtr.blockPress)
		{
			_parent.ChangeState(_parent.counterState);
		}
	}

	public override void ExitState()
	{
		_parent.effectSpam.ShowAuraTranform(false);
		_parent.effectSpam.ShowAura(false);
	}
}
