/*
 * When a collider on the player's layer enters the trigger, it passes the current player, weapon
 * index, limit type and value and boss index to the game panel, then deactivates itself.
 */
using UnityEngine;

/// <summary>
/// 关卡里的试用武器：主角碰到后拾取
/// </summary>
public class WeaponTrg : MonoBehaviour
{
    public enum limitType
    {
        TimeLimit,  //限时，limitNum 为秒数
        BossLimit,  //头目血量低于 limitNum% 时结束
    }

    public int weaponI;
    public limitType type;
    public int limitNum;
    public int bossIndex;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.playerLayer)
        {
            UiMgr.Self.gamePanel.PickUpWeapon(Data.self.curPlayerI, weaponI, type, limitNum, bossIndex);
            gameObject.SetActive(false);
        }
    }
}
