// Stand-in for UnityEngine.UI.ScrollRect (engine): nothing scrolls here, so StopMovement has nothing to stop.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public void StopMovement()
        {
        }
    }
}
