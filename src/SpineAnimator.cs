/*
 * Links a character's Spine skeleton to its attack logic. Play records which animation index is
 * running and starts the mapped animation on track 0. A "Hit" event uses that recorded index to
 * pick the character's hit data and enables the ATK_COLLIDER object. The start of any animation
 * disables that object again. Awake resolves the character, skeleton and collider before Start
 * subscribes to the animation state's events.
 */
using RalraLia;
using Spine;
using Spine.Unity;
using UnityEngine;

public class SpineAnimator : MonoBehaviour
{
	private SkeletonAnimation m_skeletonAnimation;
	/// <summary>
	/// Updated only by the public Play, so an animation played under a custom name still maps its
	/// hits by the index passed with it.
	/// </summary>
	private AnimationIndex.eAnimationIndex m_currentAniTitle = AnimationIndex.eAnimationIndex.IDLE;
	private GameObject m_atkBoxPlayer;
	private BaseCharacter m_player;

	/// <summary>
	/// Each reference is looked up only if unset, and the character needs a descendant named
	/// ATK_COLLIDER.
	/// </summary>
	private void Awake()
	{
		if (this.m_player == null)
		{
			this.m_player = base.GetComponent<BaseCharacter>();
		}

		if (this.m_skeletonAnimation == null)
		{
			this.m_skeletonAnimation = base.GetComponentInChildren<SkeletonAnimation>();
		}

		if (this.m_atkBoxPlayer == null)
		{
			this.m_atkBoxPlayer = this.transform.FindDeepChild("ATK_COLLIDER").gameObject;
		}
	}

	private void Start()
	{
		// Subscribed in Start, after Awake has found the skeleton.
		m_skeletonAnimation.state.Event += OnSpineEvent;
		m_skeletonAnimation.state.Start += OnStart;
		m_skeletonAnimation.state.Complete += OnComplete;
	}

	void OnSpineEvent(TrackEntry entry, Spine.Event e)
	{
		// Only events named "Hit" are handled, and all other Spine events are ignored.
		if (e.Data.Name == "Hit")
		{
			// Each combo step selects the next-numbered hit data, so ATK_COMBO_0 maps to
			// ATK_COMBO_1, up through ATK_COMBO_3 mapping to ATK_COMBO_4.
			if (this.m_currentAniTitle == AnimationIndex.eAnimationIndex.ATK_COMBO_0)
			{
				this.m_player.SetHitDataIndex(HitDataIndexName.ATK_COMBO_1);
			}
			else if (this.m_currentAniTitle == AnimationIndex.eAnimationIndex.ATK_COMBO_1)
			{
				this.m_player.SetHitDataIndex(HitDataIndexName.ATK_COMBO_2);
			}
			else if (this.m_currentAniTitle == AnimationIndex.eAnimationIndex.ATK_COMBO_2)
			{
				this.m_player.SetHitDataIndex(HitDataIndexName.ATK_COMBO_3);
			}
			else if (this.m_currentAniTitle == AnimationIndex.eAnimationIndex.ATK_COMBO_3)
			{
				this.m_player.SetHitDataIndex(HitDataIndexName.ATK_COMBO_4);
			}
			else if (this.m_currentAniTitle == AnimationIndex.eAnimationIndex.SUPER_ATK)
			{
				this.m_player.SetHitDataIndex(HitDataIndexName.SUPER_ATK_1);
			}
			else if (this.m_currentAniTitle == AnimationIndex.eAnimationIndex.SUPER_ATK_DASH)
			{
				this.m_player.SetHitDataIndex(HitDataIndexName.SUPER_ATK_PUSH);
			}
			else if (this.m_currentAniTitle == AnimationIndex.eAnimationIndex.TELEPORT_ATK_UP
					 || this.m_currentAniTitle == AnimationIndex.eAnimationIndex.TELEPORT_ATK_DOWN
					 || this.m_currentAniTitle == AnimationIndex.eAnimationIndex.TELEPORT_ATK_FORWARD
					 || this.m_currentAniTitle == AnimationIndex.eAnimationIndex.TELEPORT_ATK_BACK)
			{
				this.m_player.SetHitDataIndex(HitDataIndexName.DASH_ATK);
			}
			else if (this.m_currentAniTitle == AnimationIndex.eAnimationIndex.COUNTER_PREPARE)
			{
				this.m_player.SetHitDataIndex(HitDataIndexName.COUNTER_ATK);
			}
			else
			{
				// An unmapped title is logged as an error, yet the hit box is still enabled below
				// with whatever hit data was set before.
				Debug.LogError(this.m_currentAniTitle.ToString());
			}

			// The box stays active from the hit frame until OnStart hides it when the next
			// animation begins.
			m_atkBoxPlayer.SetActive(true);
		}
	}

	public void Play(AnimationIndex.eAnimationIndex index, string customAniName = "")
	{
		m_currentAniTitle = index;
		// An empty or null customAniName falls back to the name mapped from the index.
		Play(string.IsNullOrEmpty(customAniName) ? AnimationIndex.FindAnimationName(this.m_currentAniTitle) : customAniName);
	}

	public void ChangeSkin(string _name)
	{
		m_skeletonAnimation.skeleton.SetSkin(_name);
		// Resetting slots to the setup pose makes the new skin's attachments show straight away.
		m_skeletonAnimation.skeleton.SetSlotsToSetupPose();
	}

	private void Play(string _name)
	{
		// A request for the animation already playing is ignored, so repeated Play calls don't
		// restart it. Only the idle animation is set to loop.
		if (m_skeletonAnimation.AnimationName != _name)
		{
			m_skeletonAnimation.state.SetAnimation(0, _name,
				_name == AnimationIndex.FindAnimationName(AnimationIndex.eAnimationIndex.IDLE));
		}
	}

	private void OnStart(TrackEntry entry)
	{
		// Runs at the start of every track entry, so a hit box left over from the previous attack
		// never carries into the next animation.
		m_atkBoxPlayer.SetActive(false);
	}

	void OnComplete(TrackEntry entry)
	{
	}
}
