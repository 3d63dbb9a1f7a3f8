// Stand-in for Spine's Unity components (Spine.Unity): SkeletonAnimation and SkeletonGraphic, each owning a
// Skeleton and an AnimationState (made on first use, anew in a copy) that its Update moves on by
// Time.deltaTime * timeScale.
using UnityEngine;

namespace Spine.Unity
{
    public abstract class SkeletonComponent : MonoBehaviour
    {
        public string initialSkinName;
        public float timeScale = 1f;
        private Spine.AnimationState animationState;
        private Skeleton skeletonInstance;

        // Instantiate does not copy these, so a copy makes its own.
        protected Spine.AnimationState StateInstance
        {
            get
            {
                Initialize();
                return animationState;
            }
        }

        protected Skeleton SkeletonInstance
        {
            get
            {
                Initialize();
                return skeletonInstance;
            }
        }

        private void Initialize()
        {
            if (animationState != null)
            {
                return;
            }
            animationState = new Spine.AnimationState();
            skeletonInstance = new Skeleton();
            skeletonInstance.SetSkin(initialSkinName);
        }

        private void Update()
        {
            StateInstance.Update(Time.deltaTime * timeScale);
        }
    }

    public class SkeletonAnimation : SkeletonComponent
    {
        public Spine.AnimationState state => StateInstance;
        public Skeleton skeleton => SkeletonInstance;

        public string AnimationName
        {
            get
            {
                TrackEntry entry = state.GetCurrent(0);
                return entry == null ? null : entry.Animation.Name;
            }
        }
    }

    public class SkeletonGraphic : SkeletonComponent
    {
        public Spine.AnimationState AnimationState => StateInstance;
        public Skeleton Skeleton => SkeletonInstance;
    }
}
