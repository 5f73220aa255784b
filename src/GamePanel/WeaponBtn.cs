/*
 * Button that opens the pickup panel's buy view for the player and weapon indices it was last
 * given.
 */
using UnityEngine;

/// <summary>
/// 试用武器结束后的购买按钮，点击打开购买
/// </summary>
public class WeaponBtn : MonoBehaviour
{
    private int playerI, weaponI;

    void Awake()
    {
        EventTriggerListener.Get(gameObject).SetEventHandle(EnumTouchEventType.OnClick, OpenBuy);
    }

    public void SetPlayerIandWeaponI(int PlayerI, int WeaponI)
    {
        playerI = PlayerI;
        weaponI = WeaponI;
        // The button becomes visible only once it has indices to buy with.
        gameObject.SetActive(true);
    }

    void OpenBuy(GameObject _listener, object _args, params object[] _params)
    {
        // Passes the stored indices straight through, so before SetPlayerIandWeaponI is called it
        // sends 0 and 0.
        UiMgr.Self.pickUpPanel.OpenPickUp(playerI, weaponI, true);
    }
}
