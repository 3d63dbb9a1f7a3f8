// Stand-in for UnityEngine.UI.InputField: the text typed into it.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public string text = "";
    }
}
