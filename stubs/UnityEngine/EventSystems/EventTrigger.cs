// Stand-in for UnityEngine.EventSystems.EventTrigger (engine): receives the five pointer events, does nothing with them.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Each handler is empty here; Unity's EventTrigger runs the matching entries of its triggers
    /// list.
    /// </summary>
    public class EventTrigger : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public virtual void OnPointerClick(PointerEventData eventData)
        {
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
        }
    }
}
