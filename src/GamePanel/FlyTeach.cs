/*
 * Pauses the game when this tutorial overlay is enabled, and unpauses and hides it after a
 * horizontal drag of 1.5 pixels or more.
 */
using UnityEngine;
using UnityEngine.EventSystems;
namespace GamePanel
{
    public class FlyTeach : MonoBehaviour
    {

        float LastMousePositionX;

        private void OnEnable()
        {
            TimeScale.SetPause(true);
        }

        public void SetBeginDrag(BaseEventData baseEventData)
        {
            LastMousePositionX = Input.mousePosition.x;
        }
        public void SetDrag(BaseEventData baseEventData)
        {
            float dir = Input.mousePosition.x - LastMousePositionX;
            // Either direction counts, so a 1-pixel drag leaves the game paused.
            if (dir >= 1.5f || dir <= -1.5f)
            {
                TimeScale.SetPause(false);
                gameObject.SetActive(false);
            }
        }
    }
}
