/*
 * Runs a mall button for a five-weapon bundle. A click opens the bundle panel unless the bundle is
 * already recorded as bought. Each frame, once the bundle is owned, it shows the Buied marker
 * while the mall is open and hides itself elsewhere. OnEnable saves the bought flag when every
 * weapon in the bundle is already owned.
 */
using UnityEngine;

public class WGBtn : MonoBehaviour
{
    public GameObject Buied;

    void Awake()
    {
        EventTriggerListener.Get(gameObject).SetEventHandle(EnumTouchEventType.OnClick, OpenWGPanel);
    }

    private void OnEnable()
    {
        // Owning all five weapons one by one counts as owning the bundle, so the flag is set and
        // saved once; later enables skip the save.
        if (!Data.self.saveWeaponBag&&CheckBuyAllWeapons())
        {
            Data.self.saveWeaponBag = true;
            Data.self.SetSaveData();
        }
    }

    void Update()
    {
        // The saved flag is tested first, so CheckBuyAllWeapons only runs while the flag is still
        // false.
        if(Data.self.saveWeaponBag|| CheckBuyAllWeapons())
        {
            if (UiMgr.Self.mallCenter.gameObject.activeSelf)
            {
                if(Buied&&!Buied.activeSelf)
                    Buied.SetActive(true);
            }
            else
            {
                // Outside the mall an owned bundle's button turns itself off, and nothing in this
                // class turns it back on.
                gameObject.SetActive(false);
            }
        }
        else
        {
            if (Buied && Buied.activeSelf) Buied.SetActive(false);
        }
    }

    bool CheckBuyAllWeapons()
    {
        // True only when all five slots are owned: player 0 slot 2, and slots 1 and 2 of players 1
        // and 2. The first false one ends the check.
        if (Data.self._savePlayers[0].saveWeapons[2].isHave
            &&Data.self._savePlayers[1].saveWeapons[1].isHave
            && Data.self._savePlayers[1].saveWeapons[2].isHave
            && Data.self._savePlayers[2].saveWeapons[1].isHave
            && Data.self._savePlayers[2].saveWeapons[2].isHave)
        {
            return true;
        }
        return false;
    }

    void OpenWGPanel(GameObject _listener, object _args, params object[] _params)
    {
        if(Data.self.saveWeaponBag)
        {
            return;
        }
        // Passing false means closing the panel later skips the speech clip and ShowGift in its
        // Back handler.
        UiMgr.Self.wgPanel.OpenPanel(false);
    }
}
