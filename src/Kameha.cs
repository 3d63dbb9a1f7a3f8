/*
 * A beam that grows each frame from startPoint toward endPoint, stretching its middle sprite and
 * its box collider to the current length and hitting whatever the box covers. StartSkill caches
 * the piece lengths and the collider, resets the per-use state and calls PreCast, which sets the
 * beam to the combined length of its start and end pieces. Update then runs OnTravel before
 * HitDetect every frame until isPreCastLock is set. When two beams clash, the opposing beam's
 * speed arrives through OppenentPushSpeed as knockspeed, which slows or reverses growth.
 */
using UnityEngine;
using PathologicalGames;

public class Kameha : BaseSkill
{

	Transform selftrans;
	public float height;
	public Transform startPoint, midPoint, endPoint;
	/// <summary>
	/// maxlenght is the current beam length in local units; the piece lengths are set once in
	/// StartSkill.
	/// </summary>
	float speed, knockspeed, offset, maxlenght, midObjLenght, totallenght, startObjLenght, endObjLenght; 
	/// <summary>
	/// Always +1 or -1, taken in PreCast from the sign of localScale.x.
	/// </summary>
	float dirX = 1;
	SpriteRenderer midObj;
	Vector2 midObjTxtureOffset = new Vector2 (0, 0);
	Vector2 textureScale = new Vector2 (1, 1);
	BoxCollider2D thisCollider;
	SpawnPool spawnPool;
	HitData KiBlastHitData, KiBlastKnockHitData;
	float kiBlastHitTime;
	int kiBlastHitCounter;
	bool isWallHit;
	/// <summary>
	/// Set when the final knockback hit lands, which freezes Update; StartSkill clears it.
	/// </summary>
	bool isPreCastLock;
	bool isHitOppenent;
	public float moveSpeed = 1;


	void Start ()
	{
		selftrans = this.transform;
	}

	public override void StartSkill (BaseCharacter _owner)
	{
		base.StartSkill (_owner);
		KiBlastKnockHitData = owner.GetHitData (HitDataIndexName.ULTIMATE_MOVE_0);
		KiBlastHitData = owner.GetHitData (HitDataIndexName.ULTIMATE_MOVE_1);
		// The caching runs only on the first use, because thisCollider stays set when the skill is
		// reused.
		if (thisCollider == null) {			
			midObj = midPoint.GetComponent<SpriteRenderer> ();
			// Each piece length is a quarter of its sprite's pixel width, so a 200-pixel-wide
			// sprite gives 50.
			startObjLenght = startPoint.GetComponent<SpriteRenderer> ().sprite.rect.size.x / 4;
			midObjLenght = midPoint.GetComponent<SpriteRenderer> ().sprite.rect.size.x / 4;
			endObjLenght = endPoint.GetComponent<SpriteRenderer> ().sprite.rect.size.x / 4;
			thisCollider = this.GetComponent<BoxCollider2D> ();
		}
		// speed is reset here because OwnerPushSpeed adds to it rather than replacing it.
		speed = moveSpeed;
		knockspeed = 0;
		kiBlastHitTime = 0;
		kiBlastHitCounter = 0;
		isHitOppenent = false;
		isWallHit = false;
		isPreCastLock = false;
		PreCast ();		
	}

	public override void OwnerPushSpeed (float speed_)
	{
		speed += speed_;
	}

	public override void OppenentPushSpeed (float speed_)
	{
		knockspeed = speed_;
	}

	public override bool CanHitOppenent ()
	{
		// The box is 2000 long and centred 1000 ahead of startPoint, so it covers 0 to 2000 along
		// the beam at the beam's height. The first HitboxArea found, skipping this beam and any
		// blasts or beams, makes it return true.
		Vector3 _dir = startPoint.right * dirX;
		Vector3 _offset = startPoint.position + _dir * (1000);
		Vector2 _size = new Vector2 (2000, height);
	
		RaycastHit2D[] kiBeams = Physics2D.BoxCastAll (_offset, _size, startPoint.eulerAngles.z, Vector2.zero, 0, targetMask);
		int leng = kiBeams.Length;
		if (leng > 0) {
			for (int i = 0; i < leng; i++) {
				if (kiBeams [i].transform.Equals (selftrans)) {
					continue;
				}
				if (kiBeams [i].collider.CompareTag ("KI_BLAST")) {
					continue;
				} else if (kiBeams [i].collider.CompareTag ("KI_BEAM")) {
					continue;
				} 

				HitboxArea hb = kiBeams [i].collider.GetComponent <HitboxArea> ();
				if (hb != null) {
					return true;
				}
			}
		}
		return false;
	}

	void SpawnPool(SpawnPool pool)
	{
		spawnPool = pool;	
	}

	void PreCast ()
	{		
		dirX = this.transform.localScale.x > 0 ? 1 : -1;
		maxlenght = startObjLenght + endObjLenght;
		Vector3 endPos = endPoint.position;
		// endPoint is placed maxlenght local units ahead, converted to world units by the size of
		// lossyScale.x.
		endPos = startPoint.position + startPoint.right * dirX * maxlenght * Mathf.Abs (this.transform.lossyScale.x);
		endPoint.position = endPos;
		Vector2 objSize = thisCollider.size;
		objSize.x = maxlenght;
		thisCollider.size = objSize;
		objSize.y = 0;
		// Offset (maxlenght/2, 0) makes the box start at the object's origin and extend along
		// local +x; a length of 60 gives size 60 and offset (30, 0).
		objSize.x /= 2;
		thisCollider.offset = objSize;
		Vector3 scale = midPoint.localScale;
		scale.x = 1;
		midPoint.localScale = scale;
	}

	void OnTravel ()
	{
		Vector3 _dir = startPoint.right * dirX;
		// Growth is divided by the size of lossyScale.x so the speed is in world units while the
		// length is kept in local units; dirX alone gives the direction.
		maxlenght = maxlenght + (speed - knockspeed) * Time.deltaTime / Mathf.Abs (this.transform.lossyScale.x);
		Vector3 endPos = endPoint.position;
		// Unlike PreCast, the end point here sits one local unit short of maxlenght.
		endPos = startPoint.position + _dir * (maxlenght - 1) * Mathf.Abs (this.transform.lossyScale.x);
		endPoint.position = endPos;
		Vector2 _size = thisCollider.size;
		_size.x = maxlenght;
		thisCollider.size = _size;

		_size.y = 0;
		_size.x /= 2;
		thisCollider.offset = _size;
		Vector3 scale = midPoint.localScale;
		// The middle piece fills whatever the end pieces leave: with maxlenght 150, ends 20 and 30
		// and a middle piece of 50, the scale is 2. The texture scale copies it so the texture
		// tiles instead of stretching.
		scale.x = (maxlenght - startObjLenght - endObjLenght) / midObjLenght;
		midPoint.localScale = scale;
		textureScale.x = scale.x;
		midObj.material.mainTextureScale = textureScale;
		// The offset scrolls by -5 per second of Time.time, making the texture appear to flow.
		midObjTxtureOffset.x = Time.time * -5;
		midObj.material.mainTextureOffset = midObjTxtureOffset;
		// Clearing knockspeed means a push affects growth only in the frame in which it was
		// received.
		knockspeed = 0;
		// Knocked back below its starting length, the beam reloads the owner's state.
		if (maxlenght < startObjLenght + endObjLenght) {
			SuperSkillReloadParam _ssrp = new SuperSkillReloadParam (true, true, true);
			owner.currentState.ReloadState (_ssrp);
		}
	}

	void HitDetect ()
	{
		// The same box as the visible beam, from startPoint to endPoint.
		Vector3 _offset = (startPoint.position + endPoint.position) / 2;
		float _dist = Vector3.Distance (startPoint.position, endPoint.position);
		Vector2 _size = new Vector2 (_dist, height);
		RaycastHit2D[] kiBeams = Physics2D.BoxCastAll (_offset, _size, startPoint.eulerAngles.z, Vector2.zero, 0, targetMask);
		int leng = kiBeams.Length;
		if (leng > 0) {			
			for (int i = 0; i < leng; i++) {
				if (kiBeams [i].transform.Equals (selftrans)) {
					continue;
				}
				if (kiBeams [i].collider.CompareTag ("KI_BLAST")) {
					kiBeams [i].collider.GetComponent<BaseSkill> ().GetDestroy ();
				} else {
					if (kiBeams [i].collider.CompareTag ("KI_BEAM")) {
						BaseSkill kb = kiBeams [i].collider.GetComponent<BaseSkill> ();
						PowerOrb po = kb as PowerOrb;
						if (kb != null && po == null) {
							// The first contact with another beam sets isWallHit. The clash starts
							// only if both beams can reach their opponents; after that, this beam
							// pushes the other with its own speed every frame. If it does not
							// start, later frames never push. Each break ends the scan for this
							// frame.
							if (isWallHit) {
								if (isHitOppenent) {
									kb.OppenentPushSpeed (speed);
									break;
								} 
							} else {
								isWallHit = true;
								if (kb.CanHitOppenent () && CanHitOppenent ()) {
									isHitOppenent = true;
									kb.OppenentPushSpeed (speed);
									SuperSkillReloadParam _ssrp = new SuperSkillReloadParam (false, true, false);
									owner.currentState.ReloadState (_ssrp);
									break;
								}
							}
						}
					}
					// Reached by every collider that is not a blast and not stopped by a break
					// above, so a beam carrying a HitboxArea is hit here as well.
					HitboxArea hb = kiBeams [i].collider.GetComponent <HitboxArea> ();
					if (hb != null) {
						// Up to five normal hits, at least 0.15 s apart. The first one needs
						// Time.time above 0.15 because kiBlastHitTime starts at 0. Any contact
						// after the fifth hit triggers the knockback hit.
						if (kiBlastHitCounter < 5) {
							if (Time.time - kiBlastHitTime > 0.15f) {
								kiBlastHitCounter++;
								kiBlastHitTime = Time.time;
								hb.parent.OnGetHit (KiBlastHitData, kiBeams [i].point);
								Transform t = owner.effectSpam.SpawnPrefab (KiBlastHitData.hitFx);
								t.position = kiBeams [i].point;

							}

						} else {
							// Locking stops all further growth and hits for this use.
							isPreCastLock = true;
							hb.parent.OnGetHit (KiBlastKnockHitData, kiBeams [i].point);
							Transform t = owner.effectSpam.SpawnPrefab (KiBlastKnockHitData.hitFx);
							t.position = kiBeams [i].point;
							SuperSkillReloadParam _ssrp = new SuperSkillReloadParam (true, false, false);
							owner.currentState.ReloadState (_ssrp);
						}

					}

				}
			}
		}
	}

	void Update ()
	{
		if (isPreCastLock) {
			return;
		}

		OnTravel ();
		HitDetect ();
	}

	void OnDrawGizmos ()
	{
		// The gizmo draws the HitDetect box, rotated to match startPoint.
		Vector2 _offset = (Vector2)((startPoint.position + endPoint.position) / 2);
		float _dist = Vector3.Distance (startPoint.position, endPoint.position);
		Vector2 _size = new Vector2 (_dist, height);
		Gizmos.color = Color.red;
		Gizmos.matrix = Matrix4x4.TRS (_offset, startPoint.rotation, Vector3.one);
		Gizmos.DrawWireCube (Vector2.zero, _size);
	}
}
