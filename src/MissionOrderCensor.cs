/*
 * Applies rewards for charges that the payment side reports as owed. MissionOrders stores the raw
 * JSON string. ProcessMissionOrder later parses it once, treats each top-level key as a charge id
 * and passes that id to MakeUpWithChargeId. That method changes the save data for the id, shows a
 * tip if the charge table knows the id, and saves. Calling ProcessMissionOrder before
 * MissionOrders has stored a value does nothing, and isMakeUp allows only one processing run until
 * Awake runs again.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissionOrderCensor : MonoBehaviour {

    public static MissionOrderCensor self;

    /// <summary>
    /// Set on the first processing run and cleared only in Awake, so later payloads are stored but
    /// never processed.
    /// </summary>
    bool isMakeUp = false;
    string orderSave = string.Empty;

    void Awake()
    {
        self = this;
        orderSave = string.Empty;
        isMakeUp = false;
    }

    /// <summary>
    /// 付费成功后来到
    /// </summary>
    /// <param name="value"></param>
    public void MissionOrders(string value)
    {
        // An empty value is ignored, so it cannot wipe a payload that is already stored.
        if (string.IsNullOrEmpty(value))
        {
            return;
        }
        orderSave = value;
    }

    /// <summary>
    /// Persisted role index for charge 10, default 0; PlayerPrefs.Save writes it out on every
    /// assignment.
    /// </summary>
    public int RecordForCharge10
    {
        get
        {
            return PlayerPrefs.GetInt("RecordForCharge10", 0);
        }
        set
        {
            PlayerPrefs.SetInt("RecordForCharge10", value);
            PlayerPrefs.Save();
        }
    }

    public void ProcessMissionOrder()
    {
        if (string.IsNullOrEmpty(orderSave)||isMakeUp)
        {
            return;
        }
        isMakeUp = true;
        // Only the object keys matter and the values are ignored. Example: {"3":x,"11":y} adds
        // charge 3's diamonds and raises pet level index 0.
        JsonData jd = JsonMapper.ToObject(orderSave);
        IDictionary idc = jd as IDictionary;
        foreach (string item in idc.Keys)
        {
            MakeUpWithChargeId(int.Parse(item));
        }
        // Cleared after the loop so the same payload cannot be applied twice.
        orderSave = string.Empty;
    }

    void MakeUpWithChargeId(int chargeId)
    {
        int index;
        switch (chargeId)
        {
            case 1:
            case 2:
                // Coin and diamond charges use the charge table's "level" field as the amount to
                // add.
                Data.self.saveCoin += ReadData.self.DicData[chargeId].level;
                break;
            case 3:
            case 4:
            case 5:
                Data.self.saveDiamond += ReadData.self.DicData[chargeId].level;
                break;
            case 7:
                XCPanel.DataProcess();
                break;
            case 8:
                XGPanel.DataProcess();
                break;
            case 10:
                // Raises the role stored at RecordForCharge10 to that role's maximum level.
                Data.self._savePlayers[RecordForCharge10].level = UiMgr.Self.PlayerProperty[RecordForCharge10].RoleMaxlevel;
                break;
            case 11:
                // Charges 11 to 15 map to pet slots 0 to 4; for example, 13 - 11 = 2.
                index = chargeId - 11;
                Data.self.savePetLevels[index]++;
                break;
            case 12:
                index = chargeId - 11;
                Data.self.savePetLevels[index]++;
                break;
            case 13:
                index = chargeId - 11;
                Data.self.savePetLevels[index]++;
                break; 
            case 14:
                index = chargeId - 11;
                Data.self.savePetLevels[index]++;
                break;
            case 15:
                index = chargeId - 11;
                Data.self.savePetLevels[index]++;
                break;
            case 16:
                PetBagPanel.DataProcess();
                break;
            case 17:
                MaoPanel.DataProcess();
                break;
            case 18:
                // Charges 18, 19 and 20 map to roles 0, 1 and 2. Each gets weapon slot 3 as owned,
                // and any temporary-use mark is cleared.
                Data.self._savePlayers[chargeId - 18].saveWeapons[3].isHave = true;
                if (Data.self._savePlayers[chargeId - 18].saveWeapons[3].isTempUse)
                {
                    Data.self._savePlayers[chargeId - 18].saveWeapons[3].isTempUse = false;
                }
                break;
            case 19:
                Data.self._savePlayers[chargeId - 18].saveWeapons[3].isHave = true;
                if (Data.self._savePlayers[chargeId - 18].saveWeapons[3].isTempUse)
                {
                    Data.self._savePlayers[chargeId - 18].saveWeapons[3].isTempUse = false;
                }
                break;
            case 20:
                Data.self._savePlayers[chargeId - 18].saveWeapons[3].isHave = true;
                if (Data.self._savePlayers[chargeId - 18].saveWeapons[3].isTempUse)
                {
                    Data.self._savePlayers[chargeId - 18].saveWeapons[3].isTempUse = false;
                }
                break;
            case 22:
                SGPanel.DataProcess();
                break;
            case 23:
                WGPanel.DataProcess();
                break;
            case 24:
                // Charges 24, 25 and 26 pass 3, 1 and 2 respectively to the same upgrade routine.
                RoleSelect.UpgradeBtn.DataProcess(3);
                break;
            case 25:
                RoleSelect.UpgradeBtn.DataProcess(1);
                break;
            case 26:
                RoleSelect.UpgradeBtn.DataProcess(2);
                break;
            case 27:
                ThPanel.DataProcess();
                break;
            case 28:
                CzPanel.DataProcess();
                break;
            case 29:
                // A fixed amount, not a value read from the charge table.
                Data.self.saveDiamond += 3888;
                break;
            case 30:
                VIPPanel.DataProcess();
                break;
            // Unlisted ids, such as 6, 9 or 21, change nothing here but still reach the tip check
            // and the save below.
            default:
                break;
        }
        if (ReadData.self.DicData.ContainsKey(chargeId))
        {
            UiMgr.Self.panelShowTips.ShowWordTips(string.Format("恭喜获得{0}！", ReadData.self.DicData[chargeId].name));
        }
        // Saves after every id, so a payload with several ids saves once per id.
        Data.self.SetSaveData();
    }
}
