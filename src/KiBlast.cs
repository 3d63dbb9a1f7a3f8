/*
 * A pooled projectile that moves along its right axis every frame. Before each step it raycasts
 * ahead by exactly that step's distance, so it registers anything it would pass through. OnSpawned
 * schedules a despawn after lifeTime, and StartSkill resets the scale, optionally tweening it up
 * after a delay. It cancels another owner's blast or damages a hitbox and despawns. OnDespawned
 * spawns the hit effect only if the ray hit something.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

public class KiBlast : BaseSkill
{

	public float autoScale;
	Transform selftrans;
	bool foundTarget;
	HitData kiBlastHitData;

	public float moveSpeed = 500;
	public float lifeTime = 5f;

	public float AutoScaleDelayTime = 0.5f;


	void OnSpawned (SpawnPool mypool)
	{
		foundTarget = false;
		// Scheduling the despawn at spawn time makes a blast that never hits anything expire after
		// lifeTime.
		mypool.Despawn (this.transform, lifeTime);
	}

	public override void StartSkill (BaseCharacter owner_)
	{
		base.StartSkill (owner_);
		IsS3Skill = false;
		kiBlastHitData = owner.GetHitData (HitDataIndexName.NORMAL_MOVE);
		// Resetting the scale matters because a pooled instance keeps the scale its last tween
		// left.
		this.transform.localScale = Vector3.one;
		if (autoScale > 0) {
			this.transform.DOScale (autoScale, lifeTime).SetDelay (AutoScaleDelayTime);
		}
	}

	public override void SetHitData (HitDataIndexName hit, float multi)
	{
		kiBlastHitData = owner.GetHitData (hit);
	}

	void Start ()
	{
		selftrans = this.transform;
	}

	void OnDespawned (SpawnPool thepool)
	{
		// foundTarget is set by any ray hit, including hits that do not despawn the blast.
		if (foundTarget) {
			Transform t = owner.effectSpam.SpawnPrefab (kiBlastHitData.hitFx);
			t.position = selftrans.position;
		}
	}

	public override void GetDestroy ()
	{
		owner.effectSpam.DespawnPrefab (this.transform);
	}

	void Update ()
	{
		Vector3 move = selftrans.right * moveSpeed * Time.deltaTime;
		RayDetect (move);
		selftrans.position += move;
	}

	void RayDetect (Vector2 delta)
	{

		// The ray is as long as this frame's move, so a fast blast cannot step past a collider.
		RaycastHit2D _hit = Physics2D.Raycast (selftrans.position, selftrans.right, delta.magnitude, targetMask);

		if (_hit) {
			foundTarget = true;
			if (_hit.collider.CompareTag ("KI_BLAST")) {
				BaseSkill _kb = _hit.collider.GetComponent <BaseSkill> ();					
				if (_kb != null && owner != _kb.GetOwner ()) {
					// A super-skill blast can only be cancelled by another super skill; when a
					// cancel happens, both blasts despawn.
					if (!_kb.IsSuperSkill || IsSuperSkill) {
						_kb.GetDestroy ();
						owner.effectSpam.DespawnPrefab (selftrans);
					}
				}
			} else {
				
				HitboxArea hbParent = _hit.collider.GetComponent<HitboxArea> ();
				if (hbParent != null) {
					if (IsS3Skill) {
						// The counter lives on the opponent of the character that was hit and
						// grows on every S3 hit, but damage applies only while it is below 2.
						if (hbParent.parent._oppenent.S3UltimateHitCounter < 2) {
							hbParent.parent.OnGetHit (kiBlastHitData, selftrans.position);
						}
						hbParent.parent._oppenent.S3UltimateHitCounter += 1;
					} else {
						hbParent.parent.OnGetHit (kiBlastHitData, selftrans.position);
					}
				}
				// Any collider that is not a blast despawns this one, whether or not it has a
				// hitbox.
				owner.effectSpam.DespawnPrefab (selftrans);
			}
		}

	}

}
