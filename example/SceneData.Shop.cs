// The shop's part of the scene: the gift-pack panels and their billing points, the pack buttons (hero and
// weapon select, mall, the hourly bag), the limited-time weapon offer, the free double gift and the pop-up offer.
using System;
using System.Reflection;
using UnityEngine;

public static partial class SceneData
{
    /// <summary>
    /// Runs last of the five part setters called at the end of Set, after the start, role, pet and
    /// chapter parts. It reads panels already assigned on ui, such as roleSelectPanel, mallCenter,
    /// timeLimit, doubleGift and popupGiftPanel. It sets ids, adds and fills button components, and
    /// hides objects.
    /// </summary>
    static partial void SetShop(UiMgr ui, Data data)
    {
        // 礼包计费点（同 MissionOrderCensor 补单）
        PackSdkId(ui.xcPanel, 7);
        // Each call writes the given number into that panel's non-public SdkId field through
        // reflection (see PackSdkId).
        PackSdkId(ui.xgPanel, 8);
        PackSdkId(ui.petBagPanel, 16);
        PackSdkId(ui.maoPanel, 17);
        PackSdkId(ui.sgPanel, 22);
        PackSdkId(ui.wgPanel, 23);
        PackSdkId(ui.thPanel, 27);
        PackSdkId(ui.czPanel, 28);
        PackSdkId(ui.vipPanel, 30);

        // 礼包按钮：选人、选武器界面的 BagsCtl，商城里各一个
        foreach (RoleSelect.BagsCtl bags in new[] { ui.roleSelectPanel.bagsCtl, ui.weaponSelectPanel.bagsCtl })
        {
            // Each of the two BagsCtl gets its own set of eight button components. The same button
            // types are added again, separately, on the mall and the limited-time bag below.
            PackBtn<VIPBtn>(bags.VipTF);
            PackBtn<OneMaoBtn>(bags.MaoTF);
            PackBtn<XCBtn>(bags.XcTF);
            PackBtn<XGBtn>(bags.XgTF);
            PackBtn<SGBtn>(bags.SgTF);
            PackBtn<WGBtn>(bags.WgTF);
            PackBtn<CzLibBtn>(bags.CzTF);
            PackBtn<ThLibBtn>(bags.ThTF);
        }
        // The child under mallCenter is looked up by the type's Name (for example "XCBtn"), so
        // renaming one of these classes changes which child it binds to.
        foreach (Type t in new[] { typeof(XCBtn), typeof(XGBtn), typeof(SGBtn), typeof(WGBtn), typeof(OneMaoBtn), typeof(PetBagBtn), typeof(VIPBtn) })
            LoadUIScene.Fill(LoadUIScene.Child(ui.mallCenter.transform, t.Name, true).AddComponent(t), ui.mallCenter.transform.Find(t.Name), 1);

        // 限时礼包：选人界面上，每小时轮换一个未买的礼包
        GameObject bagGo = LoadUIScene.Child(ui.roleSelectPanel.transform, "TimeLimitBag", true);
        TimeLimitBag bag = bagGo.AddComponent<TimeLimitBag>();
        LoadUIScene.Fill(bag, bagGo.transform, 1);
        PackBtn<XCBtn>(bag.xcTF);
        PackBtn<XGBtn>(bag.xgTF);
        PackBtn<PetBagBtn>(bag.petTF);
        PackBtn<VIPBtn>(bag.vipTF);
        // All four pack buttons of the limited-time bag start hidden; this code turns none of them
        // back on.
        foreach (Transform t in new[] { bag.xcTF, bag.xgTF, bag.petTF, bag.vipTF }) t.gameObject.SetActive(false);

        // 限时武器：钻石档 WeaponTF[英雄]，人民币档 WeaponTF[英雄+2]；计费点18~20
        TimeLimit limit = ui.timeLimit;
        // Holds five transforms named weapon0 to weapon4, indexed by the rule in the comment
        // above.
        limit.WeaponTF = PackChildren(limit.transform, "weapon", 5);
        limit.BtnTF = new[] { limit.diamond.transform, limit.rmb.transform };
        // Three billing ids for the limited-time weapon, as listed in the comment above.
        limit.WeaponSdkId = new[] { 18, 19, 20 };
        limit.IntervalTime = 0.3f;

        // 双倍礼包与弹出礼包
        DoubleGift.DoubleGift dg = ui.doubleGift;
        LoadUIScene.Fill(dg.freeBag0.AddComponent<DoubleGift.FreeBag0>(), dg.freeBag0.transform, 1);
        LoadUIScene.Fill(dg.freeBag1.AddComponent<DoubleGift.FreeBag1>(), dg.freeBag1.transform, 1);
        LoadUIScene.Fill(dg.smallBag.AddComponent<DoubleGift.SmallBag>(), dg.smallBag.transform, 1);
        // The three double-gift objects get their components filled while active, then all start
        // hidden.
        foreach (GameObject b in new[] { dg.freeBag0, dg.freeBag1, dg.smallBag }) b.SetActive(false);
        PopupGiftPanel pop = ui.popupGiftPanel;
        // Each group's objects are named by index, for example gold0 and gold1, or pet0 to pet4
        // for the five pets.
        pop.goGold = PackObjs(pop.transform, "gold", 2);
        pop.goDiamond = PackObjs(pop.transform, "diamond", 3);
        pop.goPet = PackObjs(pop.transform, "pet", 5);
        pop.goWeapon = PackObjs(pop.transform, "weapon", 3);
        pop.goRole = PackObjs(pop.transform, "role", 3);
        LoadUIScene.Fill(pop.gameObject.AddComponent<GiftBtn>(), pop.transform, 1);
    }

    static void PackSdkId(MonoBehaviour panel, int id)
    {
        // GetField looks for a non-public instance field named SdkId on the panel's own runtime
        // type, so every panel passed in must declare one that can hold an int. If it has no such
        // field, GetField returns null and SetValue throws a NullReferenceException.
        panel.GetType().GetField("SdkId", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(panel, id);
    }

    static void PackBtn<T>(Transform t) where T : MonoBehaviour
    {
        // Adds a new T to the transform's object and fills it from that same transform.
        LoadUIScene.Fill(t.gameObject.AddComponent<T>(), t, 1);
    }

    static Transform[] PackChildren(Transform parent, string name, int n)
    {
        var a = new Transform[n];
        // The child names append the index to the base name: "weapon" with n = 5 gives weapon0 to
        // weapon4, in array order.
        for (int i = 0; i < n; i++) a[i] = LoadUIScene.Child(parent, name + i, true).transform;
        return a;
    }

    static GameObject[] PackObjs(Transform parent, string name, int n)
    {
        var a = new GameObject[n];
        // Same naming as PackChildren, but keeps the GameObjects instead of their transforms.
        for (int i = 0; i < n; i++) a[i] = LoadUIScene.Child(parent, name + i, true);
        return a;
    }
}
