// Stand-in for UnityEngine.UI.RawImage (engine): keeps its texture.
namespace UnityEngine.UI
{
    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }
}
