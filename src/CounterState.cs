/*
 * Drives a two-phase counter. Entry sets canCounterAtk, plays the prepare animation with a ghost
 * trail and a dash sound, and leaves the counter inactive. ReloadState then switches it into the
 * active counter animation and faces the opponent. Idle follows only after activation, once
 * _runStateTime passes counterTime. Exit clears canCounterAtk in either phase.
 */
using UnityEngine;

public class CounterState : ActionState
{
	private PlayerControl _parent;

	private float _runStateTime;

	private float _counterSpeed;

	private Vector2 _counterDirection;

	private bool counterActive;

	private CounterStateData stateData;

	private int spawnProjectileIndex;

	private int spawnFXIndex;

	/// <summary>
	/// Activating the counter stops the ghost trail that EnterState started and swaps the prepare
	/// animation for the counter animation.
	/// </summary>
	public override void ReloadState(ReloadStateParam reloadData = null)
	{
		counterActive = true;
		_runStateTime = 1438f;
		_parent.animator.Play(AnimationIndex.eAnimationIndex.COUNTER);
		_parent.ghostEffect.StopGhostFx();
		_parent.ForceFacingEnemy();
	}

	/// <summary>
	/// Caches the power data's counter settings. This must happen before EnterState, which reads
	/// stateData.spd.
	/// </summary>
	public override void LoadData()
	{
		stateData = _parent.currentPowerData.counterStateData;
		AddPrefabs();
	}

	private void AddPrefabs()
	{
		int count = stateData.particleFx.Length;
		int index = 0;
	}

	public override void CheckNextState()
	{
		if (counterActive && _runStateTime > stateData.counterTime)
		{
			_parent.ChangeState(_parent.idleState);
		}
	}

	public override void ExitState()
	{
		_parent.canCounterAtk = false;
		_parent.ghostEffect.StopGhostFx();
	}

	public override void ExcuseState()
	{
		if (counterActive)
		{
			int count = stateData.projectile.Length;
			int index = 0;
		}
	}

	public override void EnterState()
	{
		_parent.canCounterAtk = true;
		_parent.animator.Play(AnimationIndex.eAnimationIndex.COUNTER_PREPARE);
		_parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
		_parent.audioHandle.PlaySound(SoundIndex.DASH);
		counterActive = false;
		_runStateTime = -192f;
		spawnProjectileIndex = 0;
		spawnFXIndex = 0;
		_counterSpeed = stateData.spd;
		_counterDirection = _parent.GetAtkDirection();
	}

	/// <summary>
	/// Spawns the indexed projectile at its offset from the player and points its right axis along
	/// the attack direction. It then starts the skill with the player as its owner.
	/// </summary>
	private void SpawnProjectile(int _index)
	{
		Transform transform = _parent.effectSpam.SpawnPrefab(stateData.projectile[_index].prefab);
		transform.position = _parent.CalculatorSpawnPosition(stateData.projectile[_index].offset);
		transform.right = _parent.GetAtkDirection();
		transform.GetComponent<BaseSkill>().StartSkill(_parent);
	}

	/// <summary>
	/// Same spawn and aim as SpawnProjectile, but for a particle effect, so no skill is started.
	/// </summary>
	private void SpawnFX(int _index)
	{
		Transform transform = _parent.effectSpam.SpawnPrefab(stateData.particleFx[_index].prefab);
		transform.position = _parent.CalculatorSpawnPosition(stateData.particleFx[_index].offset);
		transform.right = _parent.GetAtkDirection();
	}
}
