/*
 * Button for the super gift pack. It treats the pack as owned once the saved flag is set or every
 * saved player has a level above zero. It persists that state when enabled, and each frame it
 * shows a bought marker in the mall or hides itself elsewhere.
 */
using UnityEngine;

public class SGBtn : MonoBehaviour {
    public GameObject Buied;
	
    void Awake()
    {
        EventTriggerListener.Get(gameObject).SetEventHandle(EnumTouchEventType.OnClick, OpenSGPanel);
    }

    void OnEnable()
    {
        // Owning every role counts as owning the pack, so the flag is saved once here instead of
        // being checked on every later run.
        if (!Data.self.saveSuperbigBag && CheckBuyAllPlayers())
        {
            Data.self.saveSuperbigBag = true;
            Data.self.SetSaveData();
        }
    }

    void Update()
    {
        // When owned, the button stays visible only in the mall with its marker on; on any other
        // screen it hides itself.
        if (Data.self.saveSuperbigBag || CheckBuyAllPlayers())
        {
            if (UiMgr.Self.mallCenter.gameObject.activeSelf)
            {
                if (Buied && !Buied.activeSelf)
                {
                    Buied.SetActive(true);
                }
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            if (Buied && Buied.activeSelf)
            {
                Buied.SetActive(false);
            }
        }
        
    }

    bool CheckBuyAllPlayers()
    {
        // Any player at level 0 or below means not all are owned; an empty array returns true.
        for (int i = 0; i < Data.self._savePlayers.Length; ++i)
        {
            if (Data.self._savePlayers[i].level <= 0)
            {
                return false;
            }
        }

        return true;
    }

    private void OpenSGPanel(GameObject _listener, object _args, params object[] _params)
    {
        // Clicks do nothing after the pack is bought; otherwise the panel opens as a non-popup.
        if (!Data.self.saveSuperbigBag)
        {
            UiMgr.Self.sgPanel.OpenPanel(false);
        }
    }
}
