// Stand-in for UnityEngine.EventSystems.BaseEventData/PointerEventData (engine): the data a pointer event carries.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
    }
}
