// Stand-in for UnityEngine.UI.Image: the sprite it shows and its fill amount, no rendering.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public bool preserveAspect;
    }
}
