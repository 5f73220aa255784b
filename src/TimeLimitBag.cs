/*
 * Shows a countdown to the next full hour next to one offer bag, picked from the bags not yet
 * bought. The panel hides itself when no bag is left or the countdown runs out. OnEnable picks the
 * bag through ShowBags, which rebuilds the list in GetBagList, then seeds the seconds left and the
 * tenths counter. Update ticks every 0.1 s of unscaled time and ShowTime redraws the digits. The
 * bag index follows the hour, so a different unbought bag can show each hour.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimeLimitBag : MonoBehaviour
{

    private int FixedTime;
    private float LastTime;

    public Text Minute;
    public Text Second;
    public Text MSecond;

    public Transform xcTF;
    public Transform xgTF;
    public Transform petTF;
    public Transform vipTF;
    #region 子方法
    private int Msecond;
    private List<BagType> bagTypes = new List<BagType>();
    private int BagI;
    private int UnBuiedBagsNum;
    private enum BagType
    {
        XC,
        XG,
        Pet,
        VIP,
    }
    #endregion
    private void OnEnable()
    {
        ShowBags();
        // Seconds left until the next full hour: at 14:37:20 this gives (60-37)*60-20 = 1360.
        // ShowTime below takes one off at once, so the first display reads "22〞39′".
        FixedTime = (60 - DateTime.Now.Minute) * 60 - DateTime.Now.Second;
        LastTime = Tool.unscaledTime;
        // Starting at 10 makes the first ShowTime call count a second off FixedTime right away.
        Msecond = 10;
        ShowTime();
    }
    private void Update()
    {
        if (Tool.unscaledTime - LastTime >= 0.1f)
        {
            // Counts 10, 9, ..., 1, then back to 10. FixedTime drops once each time the value
            // returns to 10, which is one second per ten ticks.
            Msecond = Msecond > 1? --Msecond: 10;
            LastTime = Tool.unscaledTime;
            ShowTime();
        }
    }

    public void ShowBags()
    {
        GetBagList();
        if (UnBuiedBagsNum <= 0)
        {
            gameObject.SetActive(false);
            return;
        }
        // The hour modulo the count rotates the bag through the hours. At 14:00 with three
        // unbought bags, 14 % 3 = 2 picks the third entry, in XC, XG, Pet, VIP order.
        BagI = DateTime.Now.Hour % UnBuiedBagsNum;
        // The bag shown before is hidden first, so only this hour's bag shows.
        xcTF.gameObject.SetActive(false);
        xgTF.gameObject.SetActive(false);
        petTF.gameObject.SetActive(false);
        vipTF.gameObject.SetActive(false);
        switch (bagTypes[BagI])
        {
            case BagType.XC:
                xcTF.gameObject.SetActive(true);
                break;
            case BagType.XG:
                xgTF.gameObject.SetActive(true);
                break;
            case BagType.Pet:
                petTF.gameObject.SetActive(true);
                break;
            case BagType.VIP:
                vipTF.gameObject.SetActive(true);
                break;
        }
    }

    private void ShowTime()
    {
        if (Msecond == 10)
        {
            FixedTime--;
        }
        // The panel is hidden at zero, but the text below is still written for this call.
        if (FixedTime <= 0)
        {
            this.gameObject.SetActive(false);
        }
        // Minutes and seconds are padded to two digits: 65 seconds left shows "01〞05′".
        if (FixedTime / 60 >= 10)
        {
            Minute.text = (FixedTime / 60).ToString() + "〞";
        }
        else
        {
            Minute.text = "0" + (FixedTime / 60).ToString() + "〞";
        }
        if (FixedTime % 60 >= 10)
        {
            Second.text = (FixedTime % 60).ToString() + "′";
        }
        else
        {
            Second.text = "0" + (FixedTime % 60).ToString() + "′";
        }
        MSecond.text = Msecond.ToString();

    }
    /// <summary>
    /// Clearing the list and the count first lets repeated OnEnable calls rebuild without stacking
    /// duplicates. After this, UnBuiedBagsNum equals bagTypes.Count.
    /// </summary>
    private void GetBagList()
    {
        bagTypes.Clear();
        UnBuiedBagsNum = 0;
        if (!Data.self.saveXiangchengBag)
        {
            bagTypes.Add(BagType.XC);
            ++UnBuiedBagsNum;
        }
        if (!Data.self.saveXiaoguoBag)
        {
            bagTypes.Add(BagType.XG);
            ++UnBuiedBagsNum;
        }
        if (!Data.self.savePetBag)
        {
            bagTypes.Add(BagType.Pet);
            ++UnBuiedBagsNum;
        }
        if (!Data.self.saveIsVip3)
        {
            bagTypes.Add(BagType.VIP);
            ++UnBuiedBagsNum;
        }
    }
}
