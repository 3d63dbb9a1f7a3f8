// Stand-in for UnityEngine.UI.Text: the string a label holds and its font size, no rendering.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
    }
}
