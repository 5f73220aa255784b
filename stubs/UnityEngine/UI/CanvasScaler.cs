// Stand-in for UnityEngine.UI.CanvasScaler (engine): keeps its width/height match value.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
        public float matchWidthOrHeight;
    }
}
