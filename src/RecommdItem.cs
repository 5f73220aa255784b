/*
 * Pops up a real-money offer for a recommended pet while the game is paused. The pet's name and
 * price come from the product table and its skill text from the game panel, and only the matching
 * pet model is shown. Opening the panel pushes a close action onto UiMgr's panel action list, and
 * disabling it removes the last entry. After a payment succeeds, buyPetBack saves the pet as owned
 * and selected, applies a revive bonus and can spawn the pet.
 */
using UnityEngine;
using UnityEngine.UI;
public class RecommdItem : MonoBehaviour
{
    public Text NameText;
    public Text skillText;
    public Text PriceText;
    public GameObject[] Pets;
    public Text BuyPrice;
    private int PetI;
    public GameObject close;
    public GameObject buy;
    void Awake()
    {
        EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, OnBack);
        EventTriggerListener.Get(buy).SetEventHandle(EnumTouchEventType.OnClick, buyPet);
    }
    void OnEnable()
    {
        TimeScale.SetPause(true);
        // OnDisable removes the last entry of the list, so the list works as a stack; panels must
        // close in the reverse order they opened.
        UiMgr.Self.PanelAction.Add(() =>
        {
            OnBack(this.gameObject, null);
        });
    }

    void OnDisable()
    {
        TimeScale.SetPause(false);
        if (UiMgr.Self.PanelAction.Count >= 1)
        {
            UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
        }
    }

    //激活对应宠物
    void ShowPet(int PetI)
    {
        for (int i = 0; i < Pets.Length; i++)
        {
            Pets[i].SetActive(false);
        }
        // Every model is hidden first, so exactly one pet model stays visible, at index PetI.
        Pets[PetI].SetActive(true);
    }

    public void showRecommdItem(int i)
    {
        PetI = i;
        this.gameObject.SetActive(true);
        NameText.text = ReadData.self.DicData[UiMgr.Self.petSelectPanel.PetSdkId[PetI]].name;
        PriceText.text = "仅需" + ReadData.self.DicData[UiMgr.Self.petSelectPanel.PetSdkId[PetI]].Price + "元即可购买宠物，专属宠物技能任你使用";
        BuyPrice.text = "<size=36>" + ReadData.self.DicData[UiMgr.Self.petSelectPanel.PetSdkId[PetI]].Price + "</size>元购买";
        skillText.text = UiMgr.Self.gamePanel.petSkill[PetI].ToString();
        ShowPet(PetI);
    }
    void OnBack(GameObject _listener, object _args, params object[] _params)
    {
        this.gameObject.SetActive(false);
    }

    void buyPet(GameObject _listener, object _args, params object[] _params)
    {
        int SdkId = UiMgr.Self.petSelectPanel.PetSdkId[PetI];
        Payment.self.SetBuy(SdkId, () =>
        {
            buyPetBack();

            var ch = new ChargeLog(SdkId, 1);
            Logment.self.setCharge(ch);
        });
    }

    void buyPetBack()
    {
        // This is checked before savePetI is overwritten: it is true when the saved pet equals the
        // current pet before the purchase.
        bool IsFirst = Data.self.savePetI == Data.self.curPetI ? true : false;
        // A pet at level 0 becomes level 1.
        if (Data.self.savePetLevels[PetI] <= 0)
        {
            Data.self.savePetLevels[PetI]++;
        }
        else
        {
            Data.self.savePetLevels[PetI] = 1;
        }
        Data.self.savePetI = PetI;
        Data.self.curPetI = PetI;
        Data.self.SetSaveData();

        if (PetI >= 0 && Data.self.pets[PetI].passiveSkill.type == Pet.PassiveSkill.Type.Revive)
        {
            // Revive count = baseNum + addNumWithLevel * level, truncated; for example, base 1,
            // add 0.5 and level 1 give 1.5, which adds 1.
            Data.self.curVipReviveNum += (int)(Data.self.pets[PetI].passiveSkill.baseNum + Data.self.pets[PetI].passiveSkill.addNumWithLevel * Data.self.savePetLevels[PetI]);
        }
        if (IsFirst)
        {
            // The spawned instance uses the newly saved pet index, which is PetI at this point.
            GameObject PetClone = Instantiate(Data.self.pets[Data.self.savePetI].gameObject) as GameObject;
            PetClone.GetComponent<Pet>().SetShowBody(true);
        }
        this.gameObject.SetActive(false);
    }
}
