// Stand-in for Spine's Unity components (Spine.Unity): SkeletonAnimation and SkeletonGraphic, each owning a
// Skeleton and an AnimationState (made on first use, anew in a copy) that its Update moves on by
// Time.deltaTime * timeScale.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public string initialSkinName;
        public float timeScale = 1f;
        private Spine.AnimationState animationState;
        private Skeleton skeletonInstance;
        private object owner;

        public Spine.AnimationState state
        {
            get
            {
                if (!ReferenceEquals(owner, this))
                {
                    Initialize();
                }
                return animationState;
            }
        }

        public Skeleton skeleton
        {
            get
            {
                if (!ReferenceEquals(owner, this))
                {
                    Initialize();
                }
                return skeletonInstance;
            }
        }

        public string AnimationName
        {
            get
            {
                TrackEntry entry = state.GetCurrent(0);
                return entry == null ? null : entry.Animation.Name;
            }
        }

        private void Initialize()
        {
            owner = this;
            animationState = new Spine.AnimationState();
            skeletonInstance = new Skeleton();
            skeletonInstance.SetSkin(initialSkinName);
        }

        private void Update()
        {
            state.Update(Time.deltaTime * timeScale);
        }
    }

    public class SkeletonGraphic : MonoBehaviour
    {
        public string initialSkinName;
        public float timeScale = 1f;
        private Spine.AnimationState animationState;
        private Skeleton skeletonInstance;
        private object owner;

        public Spine.AnimationState AnimationState
        {
            get
            {
                if (!ReferenceEquals(owner, this))
                {
                    Initialize();
                }
                return animationState;
            }
        }

        public Skeleton Skeleton
        {
            get
            {
                if (!ReferenceEquals(owner, this))
                {
                    Initialize();
                }
                return skeletonInstance;
            }
        }

        private void Initialize()
        {
            owner = this;
            animationState = new Spine.AnimationState();
            skeletonInstance = new Skeleton();
            skeletonInstance.SetSkin(initialSkinName);
        }

        private void Update()
        {
            AnimationState.Update(Time.deltaTime * timeScale);
        }
    }
}
