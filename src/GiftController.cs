/*
 * Decides whether to pop one gift-pack offer for the current screen, driven by the rows of
 * AldeniaManager.self.showGifts. Each row holds a gift index (one), a page id (two), a percent
 * chance (three) and a per-type limit (four). ShowGifts scans the rows that match the page on top
 * of UiMgr.Self.UiPos and skips unknown, bought or capped gifts. It then rolls the chance and
 * opens at most one panel through ShowGift. It remembers where it stopped, so a later call with
 * isStart false continues with the following rows.
 */
using UnityEngine;

public class GiftController : MonoBehaviour
{
    /// <summary>
    /// Row to resume the scan from; set to one past the row that was shown, and left unchanged when
    /// nothing was shown.
    /// </summary>
    private int startIndex;
    /// <summary>
    /// Times each gift type has been offered, indexed by (int)type, so each mapped GiftType's
    /// integer value must be below 9. The counts live only in memory and restart at zero whenever
    /// this component awakes.
    /// </summary>
    private int[] popCounts = new int[9];

    void Awake()
    {
        for (int i = 0; i < popCounts.Length; i++)
        {
            popCounts[i] = 0;
        }
    }
    
    public void ShowGifts(bool isStart)
    {
        if (isStart)
        {
            startIndex = 0;
        }
        for (int i = startIndex; i < AldeniaManager.self.showGifts.Count; i++)
        {
            // Compares against the last entry of UiPos, treated as the current page; rows for
            // other pages are passed over.
            if ((int)UiMgr.Self.UiPos[UiMgr.Self.UiPos.Count - 1] == AldeniaManager.self.showGifts[i].two)
            {
                Data.GiftType type = GetGiftType(AldeniaManager.self.showGifts[i].one);
                if (type == Data.GiftType.NONE)
                {
                    continue;
                }
                Debug.Log("beforeshow");
                // A bought gift is skipped, and so is one already offered as many times as the
                // row's fourth field allows; with four set to 0 the gift never pops.
                if (GetIsBuiedGift(type) || popCounts[(int)type] >= AldeniaManager.self.showGifts[i].four)
                {
                    continue;
                }

                // The int overload of Random.Range excludes its maximum, so r runs from 1 to 99
                // and the offer passes when r is at most three. For example, three = 30 passes on
                // 30 of 99 outcomes; 99 or more always passes and 0 never does.
                int r = UnityEngine.Random.Range(1, 100);
                if (r > AldeniaManager.self.showGifts[i].three)
                {
                    continue;
                }
                popCounts[(int)type]++;
                Debug.Log("show");
                ShowGift(type);
                // Stopping after the first shown gift keeps to one popup per call; the next call
                // with isStart false starts at the following row.
                startIndex = i + 1;
                break;
            }
        }
    }

    Data.GiftType GetGiftType(int index)
    {
        Data.GiftType type = Data.GiftType.NONE;
        // Any index outside 0 to 8 yields NONE, which ShowGifts skips.
        switch (index)
        {
            case 0:
                {
                    type = Data.GiftType.XSLB;
                }
                break;
            case 1:
                {
                    type = Data.GiftType.THLB;
                }
                break;
            case 2:
                {
                    type = Data.GiftType.CZLB;
                }
                break;
            case 3:
                {
                    type = Data.GiftType.ZZVIP;
                }
                break;
            case 4:
                {
                    type = Data.GiftType.SQTZ;
                }
                break;
            case 5:
                {
                    type = Data.GiftType.XCWZLB;
                }
                break;
            case 6:
                {
                    type = Data.GiftType.XGTHLB;
                }
                break;
            case 7:
                {
                    type = Data.GiftType.CWLB;
                }
                break;
            case 8:
                {
                    type = Data.GiftType.RWDLB;
                }
                break;
            default:
                break;
        }

        return type;
    }

    void ShowGift(Data.GiftType giftType)
    {
        Debug.Log("giftType:" + (int)giftType);
        // MaoPanel's parameterless openPanel marks the panel as opened by this flow, so closing it
        // calls UiMgr.Self.ShowGift(false).
        switch (giftType)
        {
            case Data.GiftType.XSLB:
                {
                    UiMgr.Self.maoPanel.openPanel();
                }
                break;
            case Data.GiftType.THLB:
                {
                    UiMgr.Self.thPanel.openPanel();
                }
                break;
            case Data.GiftType.CZLB:
                {
                    UiMgr.Self.czPanel.openPanel();
                }
                break;
            case Data.GiftType.ZZVIP:
                {
                    UiMgr.Self.vipPanel.openPanel();
                }
                break;
            case Data.GiftType.SQTZ:
                {
                    UiMgr.Self.wgPanel.OpenPanel();
                }
                break;
            case Data.GiftType.XCWZLB:
                {
                    UiMgr.Self.xcPanel.OpenPanel();
                }
                break;
            case Data.GiftType.XGTHLB:
                {
                    UiMgr.Self.xgPanel.OpenPanel();
                }
                break;
            case Data.GiftType.CWLB:
                {
                    UiMgr.Self.petBagPanel.OpenPanel();
                }
                break;
            case Data.GiftType.RWDLB:
                {
                    UiMgr.Self.sgPanel.OpenPanel();
                }
                break;
            default:
                break;
        }
    }

    bool GetIsBuiedGift(Data.GiftType giftType)
    {
        bool isBuyZG = false;

        // Each type maps to its saved purchase flag in Data.self. NONE and any other value report
        // true, so they count as bought and are never offered.
        switch (giftType)
        {
            case Data.GiftType.XSLB:
                {
                    isBuyZG = Data.self.saveYiMao;
                }
                break;
            case Data.GiftType.THLB:
                {
                    isBuyZG = Data.self.saveBuyThLib;
                }
                break;
            case Data.GiftType.CZLB:
                {
                    isBuyZG = Data.self.saveBuyCzLib;
                }
                break;
            case Data.GiftType.ZZVIP:
                {
                    isBuyZG = Data.self.saveIsVip3;
                }
                break;
            case Data.GiftType.SQTZ:
                {
                    isBuyZG = Data.self.saveWeaponBag;
                }
                break;
            case Data.GiftType.XCWZLB:
                {
                    isBuyZG = Data.self.saveXiangchengBag;
                }
                break;
            case Data.GiftType.XGTHLB:
                {
                    isBuyZG = Data.self.saveXiaoguoBag;
                }
                break;
            case Data.GiftType.CWLB:
                {
                    isBuyZG = Data.self.savePetBag;
                }
                break;
            case Data.GiftType.RWDLB:
                {
                    isBuyZG = Data.self.saveSuperbigBag;
                }
                break;
            default:
                {
                    isBuyZG = true;
                }
                break;
        }
        return isBuyZG;
    }
}
