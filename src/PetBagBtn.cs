/*
 * Button for the pet pack: it opens the pack panel directly while unbought and marks or hides
 * itself once the pack counts as owned. Owning every pet, meaning each level above 0, also counts
 * as owned. OnEnable saves that case into savePetBag so later checks see it.
 */
using UnityEngine;

public class PetBagBtn : MonoBehaviour
{
    public GameObject Buied;

    void Awake()
    {
        EventTriggerListener.Get(this.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OpenPetBagPanel);
    }

    void OnEnable()
    {
        if (!Data.self.savePetBag && CheckBuyAllPet())
        {
            Data.self.savePetBag = true;
            Data.self.SetSaveData();
        }
    }

    void Update()
    {
        if (Data.self.savePetBag || CheckBuyAllPet())
        {
            if (UiMgr.Self.mallCenter.gameObject.activeSelf)
            {
                if (Buied != null && !Buied.activeSelf)
                {
                    Buied.SetActive(true);
                }
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }
        else
        {
            if (Buied != null && Buied.activeSelf)
            {
                Buied.SetActive(false);
            }
        }
    }

    bool CheckBuyAllPet()
    {
        // An empty level array returns true, so it counts as owning every pet.
        for (int i = 0; i < Data.self.savePetLevels.Length; i++)
        {
            if (Data.self.savePetLevels[i] <= 0)
            {
                return false;
            }
        }

        return true;
    }

    void OpenPetBagPanel(GameObject _listener, object _args, params object[] _params)
    {
        // Checks only the saved flag; OnEnable has already set it when every pet is owned.
        if (!Data.self.savePetBag)
        {
            UiMgr.Self.petBagPanel.OpenPanel(false);
        }
    }
}
