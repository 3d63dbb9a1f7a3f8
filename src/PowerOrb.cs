/*
 * Drives a skill projectile that grows its first child from a tenth of its scale back to full size
 * and travels along its local right axis each frame. Update stays idle until StartSkill has set up
 * the hit data and the collider and raised m_isActivated. Each active frame moves the orb first
 * and then box-casts its own collider area. Any KI_BLAST object found there is destroyed, and the
 * first HitboxArea found is hit once with the ULTIMATE_MOVE_0 hit data. Leaving the ±2000 range on
 * either axis ends the attack and destroys the object one second later. CanHitOppenent checks a
 * long strip ahead of the orb for a hittable target.
 */
using System;
using RalraLia;
using DG.Tweening;
using UnityEngine;

public class PowerOrb : BaseSkill
{
	private float m_maximumSpeed;
	private float m_pushSpeed;
	private HitData m_hitData;

	private HitData hitData;
	private float m_distanceMove;
	private int m_casting;
	private bool m_isEndAttack;
	private bool m_isExitAttack;
	private bool m_canHitOppenent;
	private bool m_isActivated;
	private BoxCollider2D m_box2D;

	public float moveSpeed = 1f;
	public float ScaleTime = 1f;

	private Transform _mainTransform;

	#region unity

	/// <summary>
	/// A zero-distance box cast at the current position, sized and rotated like the collider, works
	/// as an overlap test.
	/// </summary>
	private void DoRoughCasting()
	{
		var targets = Physics2D.BoxCastAll(transform.position, m_box2D.size, transform.eulerAngles.z,
			Vector2.zero, 0f, targetMask);

		var numberoftarget = targets.Length;

		if (numberoftarget > 0)
		{
			for (var i = 0; i < numberoftarget; i++)
			{
				if (targets[i].transform.Equals(transform))
				{
					continue;
				}

				// Other KI_BLAST objects are destroyed on every frame they overlap, whether or not
				// a hit has already landed.
				if (targets[i].collider.CompareTag("KI_BLAST"))
				{
					targets[i].collider.GetComponent<BaseSkill>().GetDestroy();
					continue;
				}

				var hit = targets[i].collider.GetComponent<HitboxArea>();

				if (hit != null)
				{
					// m_casting latches to 1 after the first hit, so at most one HitboxArea is
					// ever hit per cast, and the orb keeps flying afterwards.
					if (m_casting == 0)
					{
						m_casting = 1;
						hit.parent.OnGetHit(hitData, targets[i].point);

						// The hit effect is spawned from the owner's effect pool and placed at the
						// contact point the cast reports.
						var fx = owner.effectSpam.SpawnPrefab(hitData.hitFx);

						fx.position = targets[i].point;
						var prm = new SuperSkillReloadParam(true);
						owner.currentState.ReloadState(prm);


					}
				}
			}
		}
	}

	/// <summary>
	/// Shrinks the child to a tenth, then tweens each axis to ten times that reduced value over
	/// ScaleTime. For example, a scale of 2 drops to 0.2 and grows back to 2.
	/// </summary>
	private void Start()
	{
		_mainTransform = transform.GetChild(0);
		_mainTransform.localScale *= .1f;
		_mainTransform.DOScaleX(_mainTransform.localScale.x * 10f, ScaleTime);
		_mainTransform.DOScaleY(_mainTransform.localScale.y * 10f, ScaleTime);
		_mainTransform.DOScaleZ(_mainTransform.localScale.z * 10f, ScaleTime);
	}

	#endregion

	/// <summary>
	/// Resets every per-cast field, so a reused object starts a new cast with no hit landed and no
	/// end flag set.
	/// </summary>
	public override void StartSkill(BaseCharacter _owner)
	{
		// The base call runs first because owner is read right after it.
		base.StartSkill(_owner);

		hitData = owner.GetHitData(HitDataIndexName.ULTIMATE_MOVE_0);
		m_hitData = owner.GetHitData(HitDataIndexName.ULTIMATE_MOVE_1);

		m_maximumSpeed = moveSpeed;
		m_pushSpeed = 0;
		m_distanceMove = 0;
		m_casting = 0;
		m_isEndAttack = false;
		m_isExitAttack = false;
		m_canHitOppenent = false;
		// m_box2D is fetched only here, so both casts depend on StartSkill having run first.
		m_box2D = GetComponent<BoxCollider2D>();

		// Update does nothing until this flag is set.
		m_isActivated = true;
		UpdateMoving();
	}

	public override void OwnerPushSpeed(float speed)
	{
		// Adds to the stored value, so repeated calls accumulate.
		m_maximumSpeed += speed;
	}

	private void UpdateMoving()
	{

	}

	private void Update()
	{
		// Once the attack has ended, Update stops moving and casting while the delayed Destroy is
		// pending.
		if (m_isEndAttack || !m_isActivated)
		{
			return;
		}

		// Moving before casting means the overlap test uses this frame's new position.
		Movingcontroller();

		DoRoughCasting();

		// If several bounds are passed in the same frame, each one requests the same delayed
		// Destroy.
		if (transform.position.x > 2000)
		{
			m_isEndAttack = true;
			Destroy(gameObject, 1);
		}


		if (transform.position.x < -2000)
		{
			m_isEndAttack = true;
			Destroy(gameObject, 1);
		}

		if (transform.position.y > 2000)
		{
			m_isEndAttack = true;
			Destroy(gameObject, 1);
		}

		if (transform.position.y < -2000)
		{
			m_isEndAttack = true;
			Destroy(gameObject, 1);
		}
	}

	/// <summary>
	/// Centres a box 2000 wide at 1000 units along transform.right, so it covers from the orb out
	/// to 2000 units ahead at the collider's height. Returns true on the first HitboxArea that is
	/// not the orb itself, a KI_BLAST or a KI_BEAM.
	/// </summary>
	public override bool CanHitOppenent()
	{
		var el = transform.position + (transform.right * 1000);
		var argSize = new Vector2(2000, m_box2D.size.y);
		var targets = Physics2D.BoxCastAll(el, argSize, transform.eulerAngles.z, Vector2.zero, 0f, targetMask);

		var numberoftarget = targets.Length;

		if (numberoftarget > 0)
		{
			for (var i = 0; i < numberoftarget; i++)
			{
				if (targets[i].transform.Equals(transform))
				{
					continue;
				}

				if (targets[i].collider.CompareTag("KI_BLAST"))
				{
					continue;
				}

				if (targets[i].collider.CompareTag("KI_BEAM"))
				{
					continue;
				}

				var hit = targets[i].collider.GetComponent<HitboxArea>();

				if (hit != null)
				{
					return true;
				}
			}
		}

		return false;
	}

	private void Movingcontroller()
	{
		// Movement scales with frame time. For example, moveSpeed 5 at 0.02 s per frame moves 0.1
		// units along the local right axis.
		var dis = transform.right * moveSpeed * Time.deltaTime;
		transform.position += dis;

	}

	public override void OppenentPushSpeed(float speed)
	{
		m_pushSpeed = speed;
	}
}
