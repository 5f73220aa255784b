// Stand-in for UnityEngine.UI.Text (engine): keeps the text shown.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        public string text = "";
    }
}
