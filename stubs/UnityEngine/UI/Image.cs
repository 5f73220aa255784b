// Stand-in for UnityEngine.UI.Image (engine): keeps its sprite and fill amount.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }
}
