/*
 * Builds a reward popup in which only the slots for the granted rewards are switched on, and
 * applies code-driven grants to the shared save data in Data.self before showing them.
 * ShowKeyAchieve and ShowChapterAchieve read a code from data[1] and, for some codes, an amount
 * from data[2]. They change Data.self, call the showSendAchieve overloads to light the matching
 * slots, and then call SetSaveData once. showSendAchieve activates the panel if needed, so several
 * grants can pile up in one showing. hideAchieve waits waitTime and then deactivates the panel,
 * and OnDisable switches the slots it lists back off so the next showing starts from a clean
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class AchievePanel : MonoBehaviour
{
    /// <summary>
    /// 记录所有奖励  用于奖励定位
    /// </summary>
    public AchiveItemTF achiveItems;

    //--提示框消失等待时间
    public float waitTime;
    private float intervalTm;

    /// <summary>
    /// Runs each time the panel becomes active, including when showSendAchieve activates it. It
    /// hands the upgrade clip to Data.self before any slot is lit.
    /// </summary>
    private void OnEnable()
    {
        Data.self.SetPlayEffectAC(UiMgr.Self.upGradeAudioClip);
    }

    /// <summary>
    /// Forwards with playerI 0 and id 0. Coin, Diamond, PetFood, Resurgence, Strength, VIP and
    /// JueXing ignore both, so this form suits those types. It can also light the first slot of an
    /// indexed type.
    /// </summary>
    public void showSendAchieve(achieveType acType, int achNum)
    {
        showSendAchieve(acType, achNum, 0);
    }

    /// <summary>
    /// Forwards with playerI fixed at 0, so id alone picks the slot. For example, (Pet, 1, 3)
    /// lights Pet[3], and (Player, 1, 0) lights Player[0].
    /// </summary>
    public void showSendAchieve(achieveType acType, int achNum, int id)
    {
        showSendAchieve(acType, achNum, 0, id);
    }

    /// <summary>
    /// achNum is only written out for Coin, Diamond, PetFood, Resurgence and Strength. playerI is
    /// used by Weapon, Skin and Wing, and id by Player, Weapon, Pet, Chip and Chapter. An index
    /// outside the slot array throws IndexOutOfRangeException after the panel is already active.
    /// </summary>
    public void showSendAchieve(achieveType acType, int achNum, int playerI, int id)
    {
        // Activating a hidden panel runs OnEnable. OnDisable has already cleared the slots it
        // lists when the panel was hidden, so earlier rewards do not reappear next to the new one.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        switch (acType)
        {
            case achieveType.Coin:
                achiveItems.Coin.TF.gameObject.SetActive(true);
                // The count text is replaced, not added to. A second Coin call in the same showing
                // overwrites the first number, so bundles show each counted type only once.
                achiveItems.Coin.numTf.GetComponent<Text>().text = achNum.ToString();
                break;
            case achieveType.Diamond:
                achiveItems.Diamond.TF.gameObject.SetActive(true);
                achiveItems.Diamond.numTf.GetComponent<Text>().text = achNum.ToString();
                break;
            case achieveType.Player:
                // Lights a single character slot; no count is written.
                achiveItems.Player[id].TF.gameObject.SetActive(true);
                break;
            case achieveType.Weapon:
                // Nested lookup: playerI picks the character row and id picks the weapon in it.
                // For example, (Weapon, 1, 2, 1) lights Weapon[2].itemPros[1].
                achiveItems.Weapon[playerI].itemPros[id].TF.gameObject.SetActive(true);
                break;
            case achieveType.Pet:
                achiveItems.Pet[id].TF.gameObject.SetActive(true);
                break;
            case achieveType.PetFood:
                achiveItems.PetFood.TF.gameObject.SetActive(true);
                achiveItems.PetFood.numTf.GetComponent<Text>().text = achNum.ToString();
                break;
            case achieveType.Resurgence:
                achiveItems.Resurgence.TF.gameObject.SetActive(true);
                // Resurgence and Strength show the amount with a multiplication-sign prefix, for
                // example "× 3"; Coin, Diamond and PetFood show the bare number.
                achiveItems.Resurgence.numTf.GetComponent<Text>().text = "× " + achNum.ToString();
                break;
            case achieveType.Strength:
                achiveItems.Strength.TF.gameObject.SetActive(true);
                achiveItems.Strength.numTf.GetComponent<Text>().text = "× " + achNum.ToString();
                break;
            case achieveType.VIP:
                achiveItems.VIP.TF.gameObject.SetActive(true);
                break;
            case achieveType.Chip:
                achiveItems.Chips[id].TF.gameObject.SetActive(true);
                break;
            case achieveType.JueXing:
                achiveItems.JueXing.TF.gameObject.SetActive(true);
                break;
            case achieveType.Skin:
                // Skin and Wing pick their slot by playerI. The callers below pass the character
                // index there and leave id at 0.
                achiveItems.Skins[playerI].TF.gameObject.SetActive(true);
                break;
            case achieveType.Wing:
                achiveItems.Wings[playerI].TF.gameObject.SetActive(true);
                break;
            case achieveType.Chapter:
                achiveItems.Chapter.TF.gameObject.SetActive(true);
                // The id chooses the Chapter caption: -1, 0 and 1 each set their own text. Any
                // other id leaves whatever text the slot already held.
                if(id == -1)
                {
                    achiveItems.Chapter.numTf.GetComponent<Text>().text = "开启全关卡";
                }
                if(id == 0)
                {
                    achiveItems.Chapter.numTf.GetComponent<Text>().text = "解锁后面关卡";
                }
                if (id == 1)
                {
                    achiveItems.Chapter.numTf.GetComponent<Text>().text = "解锁到指定关卡";
                }
                break;
            // An unknown type lights nothing, but the panel has already been activated above.
            default:
                break;
        }
    }

    /// <summary>
    /// Returns at once. The panel is hidden later by the coroutine, and each call starts its own
    /// coroutine, so the earliest deadline hides it.
    /// </summary>
    public void hideAchieve()
    {
        StartCoroutine(hideTF());
    }

    IEnumerator hideTF()
    {
        // The deadline is fixed once and the loop waits one frame per pass. With waitTime 2
        // started at time 10, the panel goes off on the first frame at or after 12.
        float tempTime = Tool.unscaledTime + waitTime;
        while (Tool.unscaledTime < tempTime)
        {
            yield return null;
        }
        // Deactivation triggers OnDisable, which resets the slots.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Switches off each single slot and every entry of the slot arrays, so the next
    /// showSendAchieve starts from a clean panel. Every referenced ItemPro needs its TF assigned,
    /// or this throws.
    /// </summary>
    void OnDisable()
    {
        achiveItems.Coin.TF.gameObject.SetActive(false);
        achiveItems.Diamond.TF.gameObject.SetActive(false);
        for (int i = 0; i < achiveItems.Player.Length; i++)
        {
            achiveItems.Player[i].TF.gameObject.SetActive(false);
        }
        // Walks each character row and then every weapon slot in it, matching the two-level lookup
        // used by the Weapon case.
        for (int i = 0; i < achiveItems.Weapon.Length; i++)
        {
            for (int j = 0; j < achiveItems.Weapon[i].itemPros.Length; j++)
            {
                achiveItems.Weapon[i].itemPros[j].TF.gameObject.SetActive(false);
            }
        }
        achiveItems.Strong.TF.gameObject.SetActive(false);
        for (int i = 0; i < achiveItems.Pet.Length; i++)
        {
            achiveItems.Pet[i].TF.gameObject.SetActive(false);
        }
        achiveItems.PetFood.TF.gameObject.SetActive(false);
        achiveItems.Resurgence.TF.gameObject.SetActive(false);
        achiveItems.Strength.TF.gameObject.SetActive(false);
        achiveItems.VIP.TF.gameObject.SetActive(false);
        achiveItems.JueXing.TF.gameObject.SetActive(false);
        achiveItems.Chapter.TF.gameObject.SetActive(false);
        for (int i = 0; i < achiveItems.Chips.Length; i++)
        {
            achiveItems.Chips[i].TF.gameObject.SetActive(false);
        }
        for (int i = 0; i < achiveItems.Skins.Length; i++)
        {
            achiveItems.Skins[i].TF.gameObject.SetActive(false);
        }
        for (int i = 0; i < achiveItems.Wings.Length; i++)
        {
            achiveItems.Wings[i].TF.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Marked Serializable so Unity can show and store it as a field of the component.
    /// </summary>
    [Serializable]
    public class AchiveItemTF
    {
        public ItemPro Coin;
        public ItemPro Diamond;
        public ItemPro[] Player;
        /// <summary>
        /// Unity does not serialize arrays of arrays, so each character's weapon slots are wrapped
        /// in an ItemPros holder.
        /// </summary>
        public ItemPros[] Weapon;
        public ItemPro Strong;
        public ItemPro[] Pet;
        public ItemPro PetFood;
        public ItemPro Resurgence;
        public ItemPro Strength;
        public ItemPro VIP;
        public ItemPro[] Chips;
        public ItemPro JueXing;
        public ItemPro[] Skins;     //皮肤
        public ItemPro[] Wings;     //翅膀
        public ItemPro Chapter;
    }

    /// <summary>
    /// Holds one character's weapon slots; its itemPros index is the id used by the Weapon case.
    /// </summary>
    [Serializable]
    public class ItemPros
    {
        public ItemPro[] itemPros;
    }

    /// <summary>
    /// TF is the object toggled on and off. numTf must carry a Text component for every type whose
    /// count or caption is written.
    /// </summary>
    [Serializable]
    public class ItemPro
    {
        //生成坐标
        public Transform TF;
        //数量挂点
        public Transform numTf;
    }

    /// <summary>
    ///  可以操作关键数据
    /// 奖励类型:奖励数量
    /// 1:钻石  数量
    /// 2:金币  数量
    /// 6:玩家(萌小龙)获得
    /// 7:玩家(弗莫尔)获得    
    /// 8:复活石
    /// 10:玩家(萌小龙)枪(像素螺旋枪)获得
    /// 11:玩家(萌小龙)枪(冰龙呼吸)获得
    /// 12:玩家(萌小龙)枪(烈火吐息)获得
    /// 14:玩家(弗莫尔)枪(聚能加特林)获得
    /// 15:玩家(弗莫尔)枪(毁灭霸主)获得
    /// 16:玩家(弗莫尔)枪(奥格尔之幻光)获得
    /// 18:玩家(唯休)枪(狩猎之刃)获得
    /// 19:玩家(唯休)枪(暴风甲片)获得
    /// 20:玩家(唯休)枪(大泰坦斧)获得
    /// 21:宠物(像像)获得
    /// 22:宠物(小坏)获得
    /// 23:宠物(小报)获得
    /// 24:宠物(萌探)获得
    /// 25:宠物(沙喷)获得
    /// 27:宠物全部获得
    /// 35:解锁人物(冰岩蟹将军)
    /// 39:三个vip权益
    /// </summary>
    /// <param name="data"></param>
    public void ShowKeyAchieve(string[] data)
    {
        // data[0] is never read. data[1] selects the grant, and codes that call int.Parse need
        // data[2] to be a decimal integer, or FormatException is thrown before the save call
        // below. Each case changes Data.self first and then lights the slots.
        switch (data[1])
        {
            case "1":
                // The amount is parsed twice, once for the balance and once for the displayed
                // count. For example, "1", "50" adds 50 diamonds and shows 50.
                Data.self.saveDiamond += int.Parse(data[2]);
                this.showSendAchieve(achieveType.Diamond, int.Parse(data[2]));
                break;
            case "2":
                Data.self.saveCoin += int.Parse(data[2]);
                this.showSendAchieve(achieveType.Coin, int.Parse(data[2]));
                break;
            case "6":
                // A level of 0 or below is raised to 1, so a character already owned keeps its
                // level. The displayed Player slot is one lower than the save index: save player 1
                // is shown in Player[0].
                if (Data.self._savePlayers[1].level <= 0)
                {
                    Data.self._savePlayers[1].level = 1;
                }
                this.showSendAchieve(achieveType.Player, 1, 0);
                break;
            case "7":
                if (Data.self._savePlayers[2].level <= 0)
                {
                    Data.self._savePlayers[2].level = 1;
                }
                this.showSendAchieve(achieveType.Player, 1, 1);
                break;
            case "8":
                Data.self.curReviveNum += int.Parse(data[2]);//复活                
                this.showSendAchieve(achieveType.Resurgence, int.Parse(data[2]));
                break;
            case "10":
                // Save weapon slots 1 to 3 are shown as itemPros 0 to 2 of the same character row.
                // Clearing isTempUse leaves the weapon owned rather than on temporary use.
                Data.self._savePlayers[0].saveWeapons[1].isHave = true;
                Data.self._savePlayers[0].saveWeapons[1].isTempUse = false;
                this.showSendAchieve(achieveType.Weapon, 1, 0, 0);
                break;
            case "11":
                Data.self._savePlayers[0].saveWeapons[2].isHave = true;
                Data.self._savePlayers[0].saveWeapons[2].isTempUse = false;
                this.showSendAchieve(achieveType.Weapon, 1, 0, 1);
                break;
            case "12":
                Data.self._savePlayers[0].saveWeapons[3].isHave = true;
                Data.self._savePlayers[0].saveWeapons[3].isTempUse = false;
                this.showSendAchieve(achieveType.Weapon, 1, 0, 2);
                break;
            case "14":
                Data.self._savePlayers[1].saveWeapons[1].isHave = true;
                Data.self._savePlayers[1].saveWeapons[1].isTempUse = false;
                this.showSendAchieve(achieveType.Weapon, 1, 1, 0);
                break;
            case "15":
                Data.self._savePlayers[1].saveWeapons[2].isHave = true;
                Data.self._savePlayers[1].saveWeapons[2].isTempUse = false;
                this.showSendAchieve(achieveType.Weapon, 1, 1, 1);
                break;
            case "16":
                Data.self._savePlayers[1].saveWeapons[3].isHave = true;
                Data.self._savePlayers[1].saveWeapons[3].isTempUse = false;
                this.showSendAchieve(achieveType.Weapon, 1, 1, 2);
                break;
            case "18":
                Data.self._savePlayers[2].saveWeapons[1].isHave = true;
                Data.self._savePlayers[2].saveWeapons[1].isTempUse = false;
                this.showSendAchieve(achieveType.Weapon, 1, 2, 0);
                break;
            case "19":
                Data.self._savePlayers[2].saveWeapons[2].isHave = true;
                Data.self._savePlayers[2].saveWeapons[2].isTempUse = false;
                this.showSendAchieve(achieveType.Weapon, 1, 2, 1);
                break;
            case "20":
                Data.self._savePlayers[2].saveWeapons[3].isHave = true;
                Data.self._savePlayers[2].saveWeapons[3].isTempUse = false;
                this.showSendAchieve(achieveType.Weapon, 1, 2, 2);
                break;
            case "21":
                // Only a level below 1 is raised by one, so an owned pet keeps its level. The pet
                // slot index equals the save index.
                if (Data.self.savePetLevels[0] < 1)
                {
                    Data.self.savePetLevels[0]++;
                }
                this.showSendAchieve(achieveType.Pet, 1, 0);
                break;
            case "22":
                if (Data.self.savePetLevels[1] < 1)
                {
                    Data.self.savePetLevels[1]++;
                }
                this.showSendAchieve(achieveType.Pet, 1, 1);
                break;
            case "23":
                if (Data.self.savePetLevels[2] < 1)
                {
                    Data.self.savePetLevels[2]++;
                }
                this.showSendAchieve(achieveType.Pet, 1, 2);
                break;
            case "24":
                if (Data.self.savePetLevels[3] < 1)
                {
                    Data.self.savePetLevels[3]++;
                }
                this.showSendAchieve(achieveType.Pet, 1, 3);
                break;
            case "25":
                if (Data.self.savePetLevels[4] < 1)
                {
                    Data.self.savePetLevels[4]++;
                }
                this.showSendAchieve(achieveType.Pet, 1, 4);
                break;
            case "26":
                Data.self.savePetFood += int.Parse(data[2]);
                this.showSendAchieve(achieveType.PetFood, int.Parse(data[2]));
                break;
            case "27":
                // Raises each pet in savePetLevels the same way as the single-pet codes and lights
                // Pet[i] for each one. The Pet slot array therefore needs at least as many entries
                // as savePetLevels.
                for (int i = 0; i < Data.self.savePetLevels.Length; i++)
                {
                    int index = i;
                    if (Data.self.savePetLevels[index] < 1)
                    {
                        Data.self.savePetLevels[index]++;
                    }
                    this.showSendAchieve(achieveType.Pet, 1, index);
                }
                // Also sets the savePetBag flag, which no single-pet code sets.
                Data.self.savePetBag = true;
                break;
            // Bundle for save player 1: character, first extra weapon, 10000 coins and pet 1,
            // which it also selects through savePetI. The pet level is set straight to 1 rather
            // than incremented.
            case "28":
                if (Data.self._savePlayers[1].level <= 0)
                {
                    Data.self._savePlayers[1].level = 1;
                }
                Data.self._savePlayers[1].isBuySkin = true;
                this.showSendAchieve(achieveType.Player, 1, 0);

                Data.self._savePlayers[1].saveWeapons[1].isHave = true;
                Data.self._savePlayers[1].saveWeapons[1].isTempUse = false;
                this.showSendAchieve(achieveType.Weapon, 1, 1, 0);

                Data.self.saveCoin += 10000;
                this.showSendAchieve(achieveType.Coin, 10000);

                if (Data.self.savePetLevels[1] < 1)
                {
                    Data.self.savePetLevels[1] = 1;
                }
                this.showSendAchieve(achieveType.Pet, 1, 1);
                Data.self.savePetI = 1;
                Data.self.saveXiangchengBag = true;
                break;
            // Bundle for save player 2: character, two extra weapons, 15000 coins, 50 diamonds and
            // pet 2, which it selects as savePetI. It sets saveXiaoguoBag.
            case "29":
                if (Data.self._savePlayers[2].level <= 0)
                {
                    Data.self._savePlayers[2].level = 1;
                }
                Data.self._savePlayers[2].isBuySkin = true;
                this.showSendAchieve(achieveType.Player, 1, 1);

                Data.self._savePlayers[2].saveWeapons[1].isHave = true;
                Data.self._savePlayers[2].saveWeapons[1].isTempUse = false;
                Data.self._savePlayers[2].saveWeapons[2].isHave = true;
                Data.self._savePlayers[2].saveWeapons[2].isTempUse = false;
                // Both weapons are lit in the same showing: Weapon[2].itemPros[0] and itemPros[1].
                this.showSendAchieve(achieveType.Weapon, 1, 2, 0);
                this.showSendAchieve(achieveType.Weapon, 1, 2, 1);

                Data.self.saveCoin += 15000;
                this.showSendAchieve(achieveType.Coin, 15000);
                Data.self.saveDiamond += 50;
                this.showSendAchieve(achieveType.Diamond, 50);


                if (Data.self.savePetLevels[2] < 1)
                {
                    Data.self.savePetLevels[2] = 1;
                }
                this.showSendAchieve(achieveType.Pet, 1, 2);
                Data.self.savePetI = 2;
                Data.self.saveXiaoguoBag = true;
                break;
            // Grants save player 0's first extra weapon plus 1000 coins and 20 diamonds, and sets
            // saveYiMao. The Weapon slot lit is the same one code 10 uses.
            case "32":
                Data.self._savePlayers[0].saveWeapons[1].isHave = true;
                Data.self._savePlayers[0].saveWeapons[1].isTempUse = false;
                this.showSendAchieve(achieveType.Weapon, 1, 0, 0);

                Data.self.saveCoin += 1000;
                this.showSendAchieve(achieveType.Coin, 1000);
                Data.self.saveDiamond += 20;
                this.showSendAchieve(achieveType.Diamond, 20);
                Data.self.saveYiMao = true;
                break;
            case "33":
                // Only 0 to 3 are accepted. For example, "2" sets _savePlayers[2].level to
                // PlayerProperty[2].RoleMaxlevel. Any other number leaves the levels unchanged and
                // just activates the panel with nothing lit.
                int num = int.Parse(data[2]);
                if (num >= 0 && num <= 3)
                {
                    Data.self._savePlayers[num].level = UiMgr.Self.PlayerProperty[num].RoleMaxlevel;
                    this.showSendAchieve(achieveType.JueXing, 1);
                }
                else
                {
                    gameObject.SetActive(true);
                }
                break;
            case "34":
                // The stored strength is capped at 40 when saveIsVip3 is set, else at 20. For
                // example, 15 + 10 = 25 is stored as 20 for a non-VIP, yet the panel still shows
                // the granted 10.
                Data.self.saveStrength += int.Parse(data[2]);
                int tempNum = Data.self.saveIsVip3 ? 40 : 20;
                Data.self.saveStrength = Data.self.saveStrength >= tempNum ? tempNum : Data.self.saveStrength;
                this.showSendAchieve(achieveType.Strength, int.Parse(data[2]));
                break;
            case "35":
                if (Data.self._savePlayers[3].level <= 0)
                {
                    Data.self._savePlayers[3].level = 1;
                }
                this.showSendAchieve(achieveType.Player, 1, 2);
                break;
            // Raises save players 1, 2 and 3 to at least level 1 and gives save player 3 weapon
            // slot 1. It sets saveSuperbigBag and adds four entries through addSP. Only the three
            // Player slots are lit.
            case "37":
                if (Data.self._savePlayers[1].level <= 0)
                {
                    Data.self._savePlayers[1].level = 1;
                }
                if (Data.self._savePlayers[2].level <= 0)
                {
                    Data.self._savePlayers[2].level = 1;
                }
                if (Data.self._savePlayers[3].level <= 0)
                {
                    Data.self._savePlayers[3].level = 1;
                }
                // Only isHave is set here; unlike the single-weapon codes, isTempUse is left as it
                // was.
                Data.self._savePlayers[3].saveWeapons[1].isHave = true;


                Data.self.saveSuperbigBag = true;

                Data.self.addSP(Data.Temp_SP.XC);
                Data.self.addSP(Data.Temp_SP.CM);
                Data.self.addSP(Data.Temp_SP.XG);
                Data.self.addSP(Data.Temp_SP.PT);

                this.showSendAchieve(achieveType.Player, 1, 0);
                this.showSendAchieve(achieveType.Player, 1, 1);
                this.showSendAchieve(achieveType.Player, 1, 2);
                break;
            // For five weapons across save players 0, 1 and 2: marks each owned and clears
            // temporary use. Each is raised to level 3 at stage 1 only when below level 3, so a
            // weapon at level 4 keeps both its level and its stage.
            case "38":
                Data.self._savePlayers[0].saveWeapons[2].isHave = true;
                if (Data.self._savePlayers[0].saveWeapons[2].isTempUse)
                {
                    Data.self._savePlayers[0].saveWeapons[2].isTempUse = false;
                }
                if (Data.self._savePlayers[0].saveWeapons[2].weaponLevel < 3)
                {
                    Data.self._savePlayers[0].saveWeapons[2].weaponLevel = 3;
                    Data.self._savePlayers[0].saveWeapons[2].weaponStageI = 1;
                }
                Data.self._savePlayers[1].saveWeapons[1].isHave = true;
                if (Data.self._savePlayers[1].saveWeapons[1].isTempUse)
                {
                    Data.self._savePlayers[1].saveWeapons[1].isTempUse = false;
                }
                if (Data.self._savePlayers[1].saveWeapons[1].weaponLevel < 3)
                {
                    Data.self._savePlayers[1].saveWeapons[1].weaponLevel = 3;
                    Data.self._savePlayers[1].saveWeapons[1].weaponStageI = 1;
                }
                Data.self._savePlayers[1].saveWeapons[2].isHave = true;
                if (Data.self._savePlayers[1].saveWeapons[2].isTempUse)
                {
                    Data.self._savePlayers[1].saveWeapons[2].isTempUse = false;
                }
                if (Data.self._savePlayers[1].saveWeapons[2].weaponLevel < 3)
                {
                    Data.self._savePlayers[1].saveWeapons[2].weaponLevel = 3;
                    Data.self._savePlayers[1].saveWeapons[2].weaponStageI = 1;
                }
                Data.self._savePlayers[2].saveWeapons[1].isHave = true;
                if (Data.self._savePlayers[2].saveWeapons[1].isTempUse)
                {
                    Data.self._savePlayers[2].saveWeapons[1].isTempUse = false;
                }
                if (Data.self._savePlayers[2].saveWeapons[1].weaponLevel < 3)
                {
                    Data.self._savePlayers[2].saveWeapons[1].weaponLevel = 3;
                    Data.self._savePlayers[2].saveWeapons[1].weaponStageI = 1;
                }
                Data.self._savePlayers[2].saveWeapons[2].isHave = true;
                if (Data.self._savePlayers[2].saveWeapons[2].isTempUse)
                {
                    Data.self._savePlayers[2].saveWeapons[2].isTempUse = false;
                }
                if (Data.self._savePlayers[2].saveWeapons[2].weaponLevel < 3)
                {
                    Data.self._savePlayers[2].saveWeapons[2].weaponLevel = 3;
                    Data.self._savePlayers[2].saveWeapons[2].weaponStageI = 1;
                }
                Data.self.saveWeaponBag = true;
                this.showSendAchieve(achieveType.Weapon, 1, 0, 1);
                this.showSendAchieve(achieveType.Weapon, 1, 1, 0);
                this.showSendAchieve(achieveType.Weapon, 1, 1, 1);
                this.showSendAchieve(achieveType.Weapon, 1, 2, 0);
                this.showSendAchieve(achieveType.Weapon, 1, 2, 1);
                break;
            // Sets the last VIP award day to the day of the year before today, by local time. On
            // January 1 this gives 0.
            case "39":                
                Data.self.saveIsVip3 = true;
                Data.self.saveGotVipAwardDay = System.DateTime.Now.DayOfYear - 1;
                this.showSendAchieve(achieveType.VIP, 1);
                break;
            case "40":
                // Codes 40 to 46 each add one entry through addSP and light Chip slots 0 to 6 in
                // that order. achNum is 0 because Chip shows no count.
                Data.self.addSP(Data.Temp_SP.BL);
                this.showSendAchieve(achieveType.Chip, 0, 0);
                break;
            case "41":
                Data.self.addSP(Data.Temp_SP.XC);
                this.showSendAchieve(achieveType.Chip, 0, 1);
                break;
            case "42":
                Data.self.addSP(Data.Temp_SP.XG);
                this.showSendAchieve(achieveType.Chip, 0, 2);
                break;
            case "43":
                Data.self.addSP(Data.Temp_SP.MT);
                this.showSendAchieve(achieveType.Chip, 0, 3);
                break;
            case "44":
                Data.self.addSP(Data.Temp_SP.CM);
                this.showSendAchieve(achieveType.Chip, 0, 4);
                break;
            case "45":
                Data.self.addSP(Data.Temp_SP.PT);
                this.showSendAchieve(achieveType.Chip, 0, 5);
                break;
            case "46":
                Data.self.addSP(Data.Temp_SP.JJ);
                this.showSendAchieve(achieveType.Chip, 0, 6);
                break;
            case "49":
                // Always adds 3888 diamonds; data[2] is not read.
                Data.self.saveDiamond += 3888;
                this.showSendAchieve(achieveType.Diamond, 3888);
                break;
            case "50":
                // Codes 50 to 52 set isBuySkin on save players 0 to 2 and light Skins[0] to
                // Skins[2].
                Data.self._savePlayers[0].isBuySkin = true;
                this.showSendAchieve(achieveType.Skin, 1, 0, 0);
                break;
            case "51":
                Data.self._savePlayers[1].isBuySkin = true;
                this.showSendAchieve(achieveType.Skin, 1, 1, 0);
                break;
            case "52":
                Data.self._savePlayers[2].isBuySkin = true;
                this.showSendAchieve(achieveType.Skin, 1, 2, 0);
                break;
            case "53":
                // Save player 3's weapon slot 3 is shown in the first weapon slot of row 3,
                // Weapon[3].itemPros[0].
                Data.self._savePlayers[3].saveWeapons[3].isHave = true;
                if (Data.self._savePlayers[3].saveWeapons[3].isTempUse)
                {
                    Data.self._savePlayers[3].saveWeapons[3].isTempUse = false;
                }
                this.showSendAchieve(achieveType.Weapon, 1, 3, 0);
                break;
            case "54":
                // Codes 54, 56 and 58 give wings to save players 0, 1 and 2 and light the Wings
                // slot of the same index.
                Data.self._savePlayers[0].isHaveWing = true;
                this.showSendAchieve(achieveType.Wing, 1, 0, 0);
                break;
            case "56":
                Data.self._savePlayers[1].isHaveWing = true;
                this.showSendAchieve(achieveType.Wing, 1, 1, 0);
                break;
            case "58":
                Data.self._savePlayers[2].isHaveWing = true;
                this.showSendAchieve(achieveType.Wing, 1, 2, 0);
                break;

            // An unknown code only opens an empty panel, but the save is still written below.
            default:
                gameObject.SetActive(true);
                break;
        }
        // Saved once for the whole grant, after every case including default, so a bundle's
        // changes are stored together.
        Data.self.SetSaveData();
    }

    /// <summary>
    /// 可操作关键关卡数据
    /// 全通  -1
    /// 多关  0+数量
    /// 到关  1-0+数量
    /// </summary>
    /// <param name="data"></param>
    public void ShowChapterAchieve(string[] data)
    {
        // data[1] picks the mode and data[2] carries the number for modes 0 and 1. Every mode caps
        // savePassChapterI at 29.
        switch (data[1])
        {
            case "-1":
                Data.self.build.isAllChapterPass = true;
                // Marks every chapter passed and sets the pass index straight to its cap of 29.
                Data.self.savePassChapterI = 29;
                this.showSendAchieve(achieveType.Chapter, 0, 0, -1);
                break;
            case "0":
                // Adds data[2] to the current pass index and caps the result at 29. For example,
                // 20 + 5 gives 25, while 27 + 5 = 32 becomes 29.
                int passChapterI = (int)Data.self.savePassChapterI;
                passChapterI += int.Parse(data[2]);
                passChapterI = passChapterI <= 29 ? passChapterI : 29;
                Data.self.savePassChapterI = passChapterI;
                this.showSendAchieve(achieveType.Chapter, 0, 0, 0);
                break;
            case "1":
                // The target is data[2] minus 2, never below the current pass index, capped at 29.
                // For example, "10" gives 8 when the current index is 5, stays at 12 when it is
                // 12, and "40" gives 38, which becomes 29.
                int targetPassI = int.Parse(data[2]);
                targetPassI -= 2;
                targetPassI = targetPassI >= (int)Data.self.savePassChapterI ? targetPassI : (int)Data.self.savePassChapterI;
                targetPassI = targetPassI <= 29 ? targetPassI : 29;
                Data.self.savePassChapterI = targetPassI;
                this.showSendAchieve(achieveType.Chapter, 0, 0, 1);
                break;
            // Any other mode opens an empty panel; the save is still written.
            default:
                gameObject.SetActive(true);
                break;
        }
        // Saved once after any mode, matching ShowKeyAchieve.
        Data.self.SetSaveData();
    }

}
