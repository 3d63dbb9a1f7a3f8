/*
 * Base class for skill objects. StartSkill records the owning character and builds the raycast
 * target mask. The other virtual hooks do nothing here, and CanHitOppenent reports false.
 */
using UnityEngine;
using PathologicalGames;

public class BaseSkill : MonoBehaviour
{
	public bool IsSuperSkill;
	public bool IsS3Skill;

	protected BaseCharacter owner;
	public LayerMask targetMask;

	public BaseCharacter GetOwner ()
    {
		return owner;
	}

    public virtual void StartSkill(BaseCharacter owner_)
    {
        owner = owner_;
		// Layer 8 would give mask 256, and OR-ing owner.opMask then adds its bits.
		targetMask = 1 << gameObject.layer;
		targetMask |= owner.opMask;
    }

    public virtual void OwnerPushSpeed(float speed)
    {
       
    }

    public virtual  void SetHitData(HitDataIndexName hit, float multi)
    {

    }

    public virtual void OppenentPushSpeed(float speed)
    {
        
    }

	public virtual bool CanHitOppenent()
	{
		return false;
	}

    public virtual void GetDestroy()
    {
       
    }

}
