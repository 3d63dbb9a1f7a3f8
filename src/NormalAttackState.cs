/*
 * Fires a single-hand ki attack. It may start only with enough ki, and entry deducts the cost.
 * Once the configured creation times pass, a particle effect and a projectile each spawn once, and
 * the state returns to idle after endTime. Exit toggles isLeftHand, so consecutive attacks
 * alternate the two hand animations.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class NormalAttackState : ActionState
{
	private PlayerControl _parent;

	private bool isLeftHand;

	private float _runStateTime;

	private NormalMoveData stateData;

	private bool isSpawnParticle;

	private bool isSpawnProjectile;

	public override void CheckNextState()
	{
		if (_runStateTime > stateData.endTime)
		{
			_parent.ChangeState(_parent.idleState);
		}
	}

	public override void EnterState()
	{
		// CanEnterState has already checked the cost, so this subtraction does not take ki below
		// zero through this path.
		_parent.KI -= stateData.kiCost;
		_parent.ForceFacingEnemy();
		_parent.audioHandle.PlaySound(SoundIndex.SE381);
		if (isLeftHand)
		{
			_parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_NORMAL_0);
		}
		else
		{
			_parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_NORMAL_1);
		}
		isSpawnParticle = false;
		isSpawnProjectile = false;
		_runStateTime = 0f;
	}

	public override bool CanEnterState()
	{
		if (_parent.KI < stateData.kiCost)
		{
			return false;
		}
		return true;
	}

	private void SpawnParticleFX()
	{
		Transform transform = _parent.effectSpam.SpawnPrefab(stateData.particleFx.prefab);
		transform.position = _parent.CalculatorSpawnPosition(stateData.particleFx.offset);
		// Both spawns aim their right axis along GetOpDirection rather than the attack direction
		// used by other states.
		transform.right = _parent.GetOpDirection();
	}

	private void SpawnProjectile()
	{
		Transform transform = _parent.effectSpam.SpawnPrefab(stateData.projectile.prefab);
		transform.position = _parent.CalculatorSpawnPosition(stateData.projectile.offset);
		transform.right = _parent.GetOpDirection();
		// The projectile's skill is started with the player as its owner.
		transform.GetComponent<BaseSkill>().StartSkill(_parent);
	}

	/// <summary>
	/// Registers both prefabs with the effect spawner before any attack, and caches the move data
	/// that every other method reads.
	/// </summary>
	public override void LoadData()
	{
		stateData = _parent.currentPowerData.normalMoveData;
		_parent.effectSpam.AddNewPrefab(stateData.projectile.prefab, 5, 80);
		_parent.effectSpam.AddNewPrefab(stateData.particleFx.prefab, 3, 35);
	}

	public override void ExitState()
	{
		isLeftHand = !isLeftHand;
	}

	public override void ExcuseState()
	{
		_runStateTime += Time.deltaTime;
		// Each flag limits its spawn to once per entry. EnterState resets the flags and the timer.
		if (_runStateTime > stateData.particleFx.timeCreate && !isSpawnParticle)
		{
			SpawnParticleFX();
			isSpawnParticle = true;
		}
		if (_runStateTime > stateData.projectile.timeCreate && !isSpawnProjectile)
		{
			SpawnProjectile();
			isSpawnProjectile = true;
		}
	}
}
