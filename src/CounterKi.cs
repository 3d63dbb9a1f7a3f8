/*
 * A pooled projectile that moves along its right axis every frame, raycasting ahead by that
 * frame's step before it moves. StartSkill must run before it travels, because it fills the owner,
 * the mask and the hit data. On a hit it despawns itself, and despawning then places the hit
 * effect.
 */
using UnityEngine;
using PathologicalGames;

public class CounterKi : BaseSkill
{
	HitData _hitdata;
	private Transform _transform;
	private bool willHit = false;
	public float moveSpeed = 500f;
	public float lifeTime = 5f;

	// Use this for initialization
	void Start()
	{
		_transform = transform;
	}

	public override void StartSkill(BaseCharacter owner_)
	{
		base.StartSkill(owner_);
		_hitdata = owner.GetHitData(HitDataIndexName.COUNTER_ATK);
	}

	void OnSpawned(SpawnPool pool)
	{
		// Each spawn starts without a hit and despawns after lifeTime.
		willHit = false;
		pool.Despawn(transform, lifeTime);
	}

	void OnDespawned(SpawnPool pool)
	{
		// willHit is set only by a raycast hit, so expiring after lifeTime despawns with no
		// effect.
		if (willHit)
		{
			Transform effect = owner.effectSpam.SpawnPrefab(_hitdata.hitFx);
			effect.position = _transform.position;
		}

	}

	public override void GetDestroy()
	{
		owner.effectSpam.DespawnPrefab(transform);
	}

	// Update is called once per frame
	void Update()
	{
		var delta = _transform.right * moveSpeed * Time.deltaTime;

		// Casting before moving finds a collider inside this frame's step before the shot passes
		// it.
		OnRayCasting(delta);

		_transform.position += delta;
	}

	void OnRayCasting(Vector2 delta)
	{
		RaycastHit2D _hit = Physics2D.Raycast(_transform.position, _transform.right, delta.magnitude, targetMask);
		if (_hit)
		{
			willHit = true;

			// Another blast tagged this way is removed through its own GetDestroy, and this shot
			// despawns without dealing damage.
			if (_hit.collider.CompareTag("KI_BLAST"))
			{
				_hit.collider.GetComponent<BaseSkill>().GetDestroy();
				owner.effectSpam.DespawnPrefab(_transform);
				return;
			}

			HitboxArea area = _hit.collider.GetComponent<HitboxArea>();
			if (area != null)
			{
				area.parent.OnGetHit(_hitdata, _transform.position);

			}
			owner.effectSpam.DespawnPrefab(_transform);
		}
	}
}
