/*
 * While enabled, checks each frame whether this object's box overlaps anything on opMask. On the
 * first overlap it reports the hit point to the parent character's hitOpponent and then disables
 * itself.
 */
using UnityEngine;

public class CheckAtkCollider : MonoBehaviour
{
	private BaseCharacter atker;
	private BoxCollider2D checkCollider;
	private Transform trans;

	private bool hasHit;

	public LayerMask opMask = 0;

	private void Awake()
	{
		atker = this.GetComponentInParent<BaseCharacter>();
		checkCollider = GetComponent<BoxCollider2D>(); 
		trans = this.transform;
	}

	/// <summary>
	/// Re-arms the one-hit flag. Because the object deactivates after a hit, it must be re-enabled
	/// for the next strike to register.
	/// </summary>
	private void OnEnable()
	{
        hasHit = false;
	}

	private void Update()
	{
        CheckCollider();
	}

	void CheckCollider()
	{
		if (!hasHit) 
		{
			Vector2 pos = trans.position;
			Vector2 size = checkCollider.size;
			// A zero direction and zero distance make the cast an overlap test at the box's
			// current position, size and z rotation.
			RaycastHit2D  hit = Physics2D.BoxCast(pos, size, trans.eulerAngles.z, Vector2.zero, 0, opMask);
			if (hit != null && hit.collider != null)
			{
				atker.hitOpponent(hit.point);			
				hasHit = true;
				this.gameObject.SetActive (false);
			}
		}
	}
}
