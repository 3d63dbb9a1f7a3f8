// Stand-in for UnityEngine.UI.Selectable: interactable flag and the Image on the same object.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        private Image targetImage;

        public Image image
        {
            get
            {
                if (targetImage == null)
                {
                    targetImage = GetComponent<Image>();
                    // This stub adds an Image when the object has none; Unity instead gives the
                    // target graphic as an Image, or null.
                    if (targetImage == null)
                    {
                        targetImage = gameObject.AddComponent<Image>();
                    }
                }
                return targetImage;
            }
        }
    }
}
