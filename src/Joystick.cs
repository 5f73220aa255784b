/*
 * Drives the player's movement from presses on this object. The move direction depends on which
 * side of the joystick's x position the press lands.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 摇杆：按下时玩家朝按下的一侧移动，抬起时停下
/// </summary>
public class Joystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        // Compares the press's screen x with the joystick's position x, so a press right of centre
        // moves the player right.
        Player.self.SetControlMove(true, eventData.position.x > transform.position.x);
    }

    // GamePanel传null来松开摇杆
    public void OnPointerUp(PointerEventData eventData)
    {
        Player.self.SetControlMove(false, Player.self.isLookRight);
    }
}
