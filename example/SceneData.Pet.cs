// The scene's part for pets, the seven-day sign-in, star rewards, fragments and the tutorial: children and data.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using PetSelect;

public static partial class SceneData
{
    /// <summary>
    /// Builds the pet, reward, sign-in, star reward, fragment, tutorial and weapon-unlock parts.
    /// Tables and children are indexed by pet, day, tier or fragment number.
    /// </summary>
    static partial void SetPet(UiMgr ui, Data data)
    {
        // 宠物界面：5个宠物，购买计费点6~10
        PetSelectPanel pets = ui.petSelectPanel;
        // Pet index i (0 to 4) uses billing point 6 + i. The same five-name array feeds Names and
        // every skill description, so all three tables line up by index.
        pets.PetSdkId = new[] { 6, 7, 8, 9, 10 };
        string[] names = { "气球狗", "熊猫", "火龙", "羽翼", "无人机" };
        MidPetCtl mid = pets.midPetCtl;
        mid.showMove = -300;
        mid.moveTm = 0.3f;
        mid.petAvatar = new Transform[5];
        PetProperty pro = pets.petProperty;
        pro.Names = names;
        pro.Ranks = new Transform[5];
        pro.skillDscs = new PetProperty.SkillDsc[5];
        // Each pet head is a button with a nested img/select child. SelectPetImg is added only
        // after all five heads exist.
        Transform heads = LoadUIScene.Child(pets.transform, "heads", true).transform;
        for (int i = 0; i < 5; i++)
        {
            mid.petAvatar[i] = LoadUIScene.Child(mid.petFather, "pet" + i, true).transform;
            pro.Ranks[i] = LoadUIScene.Child(pro.transform, "rank" + i, true).transform;
            pro.skillDscs[i] = new PetProperty.SkillDsc { passivity = names[i] + "被动技能", initiative = names[i] + "主动技能" };
            GameObject head = LoadUIScene.Child(heads, "head" + i, true);
            head.AddComponent<Button>();
            LoadUIScene.Child(LoadUIScene.Child(head.transform, "img", true).transform, "select", true);
        }
        heads.gameObject.AddComponent<SelectPetImg>().moveTime = 0.3f;

        // 购买、升级、一键满级按钮各在自己的显示框里
        PetCtlBtn ctl = LoadUIScene.Child(pets.transform, "petCtlBtn", true).AddComponent<PetCtlBtn>();
        // The buy, upgrade and one-key controls each sit inside their own display box, with the
        // cost texts under the buttons.
        ctl.SummonTF = LoadUIScene.Child(ctl.transform, "SummonTF", true).transform;
        ctl.unLock = LoadUIScene.Child(ctl.SummonTF, "unLock", true);
        ctl.BuyCost = TextChild(ctl.unLock.transform, "BuyCost");
        ctl.upLevelTF = LoadUIScene.Child(ctl.transform, "upLevelTF", true).transform;
        ctl.upgrade = LoadUIScene.Child(ctl.upLevelTF, "upgrade", true);
        ctl.CoinCost = TextChild(ctl.upgrade.transform, "CoinCost");
        ctl.OneKeyTF = LoadUIScene.Child(ctl.transform, "OneKeyTF", true).transform;
        ctl.oneKey = LoadUIScene.Child(ctl.OneKeyTF, "oneKey", true);
        // Fill comes after the explicit children, so those are kept and only fields still null get
        // blank placeholders.
        LoadUIScene.Fill(ctl, ctl.transform, 1);
        pets.upgradepanel.gameObject.SetActive(false);
        PetBagCtl bag = LoadUIScene.Child(pets.transform, "petBagCtl", true).AddComponent<PetBagCtl>();
        LoadUIScene.Fill(bag, bag.transform, 1);
        // Both the role panel's and the weapon panel's pet buttons get a PetBtn, and each one's
        // ParentObj is the panel it sits on.
        ui.roleSelectPanel.PetBtn.gameObject.AddComponent<PetBtn>().ParentObj = ui.roleSelectPanel.gameObject;
        ui.weaponSelectPanel.PetBtn.gameObject.AddComponent<PetBtn>().ParentObj = ui.weaponSelectPanel.gameObject;

        // 奖励弹窗：按名字找的奖励图标
        GameRewardPanel reward = ui.gamerewardPanel;
        // Only "suipian" gets a RawImage. The other reward icons are bare children that are found
        // by their names.
        LoadUIScene.Child(reward.reward_itemTF, "suipian", true).AddComponent<RawImage>();
        foreach (string n in new[] { "zuanshi", "QQCWG", "jinbi", "XCWQ", "petfood", "XGZB", "wing" })
            LoadUIScene.Child(reward.reward_itemTF, n, true);
        reward.text_rewardTF.gameObject.AddComponent<Text>();
        reward.XGZBTF.gameObject.AddComponent<Animator>();
        LoadUIScene.Fill(reward.XGZBTF.gameObject.AddComponent<UIPlayers>(), reward.XGZBTF, 1);

        // 七日签到：7个按钮，每个第一个子物体是“已领取”
        Transform days = LoadUIScene.Child(ui.seven.transform, "getBtns", true).transform;
        // Each day is a Button named day0 to day6 with a "got" child.
        for (int i = 0; i < 7; i++)
            LoadUIScene.Child(LoadUIScene.Child(days, "day" + i, true).AddComponent<Button>().transform, "got", true);
        GetBtns getBtns = days.gameObject.AddComponent<GetBtns>();
        // OriPos is set through reflection because it is non-public. It gets two positions.
        typeof(GetBtns).GetField("OriPos", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(getBtns, new[] { new Vector3(40, 40, 0), new Vector3(60, 80, 0) });
        // The light lives under the inactive Prefabs root, and LightTF points at that prefab's
        // transform.
        LightMove light = LoadUIScene.Prefab("SevenLight", typeof(LightMove)).GetComponent<LightMove>();
        light.IntervalTime = 2;
        getBtns.LightTF = light.transform;

        // 星星奖励：选关界面上，3档各3个宝箱
        StarReward star = LoadUIScene.Child(ui.CapterPanelTF.transform, "starReward", true).AddComponent<StarReward>();
        // There are three star tiers: 15, 45 and 90. rewardLv has nine ascending values, three per
        // tier, and ends at 90, the same as the top tier.
        star.starsLv = new[] { 15, 45, 90 };
        star.rewardLv = new[] { 5, 10, 15, 25, 35, 45, 60, 75, 90 };
        star.rewardBoxTF = new Transform[3];
        star.rewards = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Each box gets light, getreward and unreward children and a DoScale, and fills both
            // rewardBoxTF and rewards at the same index.
            GameObject box = LoadUIScene.Child(star.transform, "box" + i, true);
            foreach (string n in new[] { "light", "getreward", "unreward" }) LoadUIScene.Child(box.transform, n, true);
            box.AddComponent<DoScale>();
            star.rewardBoxTF[i] = box.transform;
            star.rewards[i] = box;
        }
        // Fill must run before the next lines. They use label_wordTF, curStarsNumTF and
        // sumStarsNumTF, which only have objects once Fill has made them.
        LoadUIScene.Fill(star, star.transform, 1);
        LoadUIScene.Child(star.label_wordTF, "Text", true).AddComponent<Text>().text = "星星数量不足";
        star.label_wordTF.gameObject.AddComponent<DoMoveRect>();
        foreach (Transform num in new[] { star.curStarsNumTF, star.sumStarsNumTF })
            for (int i = 0; i < 2; i++) LoadUIScene.Child(num, "num" + i, true).AddComponent<Image>();

        // 果宝合体：7种碎片，合体礼包计费点16
        typeof(GBPanel).GetField("SdkId", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ui.gbPanel, 16);
        SuiPianCtrl.SuiPianCtrl sp = LoadUIScene.Child(ui.gbPanel.transform, "suiPianCtrl", true).AddComponent<SuiPianCtrl.SuiPianCtrl>();
        sp.suipianTF = new Transform[7];
        sp.btns = new GameObject[7];
        // Fragment i is child sp + i with "lack" and "have" children, and both suipianTF and btns
        // point at it.
        for (int i = 0; i < 7; i++)
        {
            GameObject piece = LoadUIScene.Child(sp.transform, "sp" + i, true);
            LoadUIScene.Child(piece.transform, "lack", true);
            LoadUIScene.Child(piece.transform, "have", true);
            sp.suipianTF[i] = piece.transform;
            sp.btns[i] = piece;
        }
        sp.progressNumTF = LoadUIScene.Child(ui.gbPanel.transform, "progressNum", true).transform;
        LoadUIScene.Child(sp.progressNumTF, "num0", true).AddComponent<Image>();
        sp.progressvalue = LoadUIScene.Child(ui.gbPanel.transform, "progressvalue", true).AddComponent<Image>();
        SPPanel spPanel = ui.spPanel;
        spPanel.nameTF.gameObject.AddComponent<Text>();
        spPanel.spImgTF.gameObject.AddComponent<RawImage>();
        string[] spNames = { "小果战宝碎片", "蜜桃战宝碎片", "草莓战宝碎片", "菠萝战宝碎片", "香橙战宝碎片", "集结号战宝碎片", "葡萄战宝碎片" };
        spPanel.spInform = new SPPanel.SpInform[7];
        // Each of the seven fragments is listed with two ways to get it, matching the two text
        // rows made on the next line.
        for (int i = 0; i < 7; i++) spPanel.spInform[i] = new SPPanel.SpInform { spname = spNames[i], gettext = new[] { "礼包获得", "关卡获得" } };
        for (int i = 0; i < 2; i++) TextChild(LoadUIScene.Child(spPanel.showtextTF, "row" + i, true).transform, "Text");

        // 教学：每一步把要点的按钮移到教学界面上
        TeachPanel teach = ui.teachPanel;
        GameObject next = ui.roleSelectPanel.next;
        // Every tutorial stage moves exactly one button and places its text at the bottom.
        teach.startTeachStages = new[] { Stage("点击下一步，开始冒险吧！", next.transform) };
        teach.playerUpTeachStages = new[] { Stage("点击升级，提升果宝的实力", ui.roleSelectPanel.upgradeBtn.Upgrade.transform) };
        teach.secondCapterTeachStages = new[] { Stage("点击下一步，去选择关卡", next.transform) };
        teach.TeachMarsTeachStages = new[] { Stage("点击下一步，带火星车刀去战斗", next.transform) };
        teach.AttackTeachStages = new[] { Stage("点击攻击，消灭敌人", Path(ui.gamePanel.AttackTF, "attack")) };
        teach.petTeachStages = new[] { Stage("点击召唤宠物", ui.gamePanel.petSkillBtn.transform) };
        ui.gamePanel.flyTeach.gameObject.SetActive(false);   // 滑动飞行的提示，场景里默认不显示

        // 新武器解锁的动画：第一个子物体是武器图
        Transform unlock = ui.roleSelectPanel.WeaponUnlock;
        Path(unlock, "weaponImg").gameObject.AddComponent<DoScaleMove>();
        unlock.gameObject.AddComponent<RoleSelect.WeaponUnlock>();
        unlock.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stage records the target's parent at the moment it is called. That is the parent the button
    /// goes back to, so Stage must be called after the button has been placed.
    /// </summary>
    static TeachPanel.TeachStage Stage(string explain, Transform tf)
    {
        var move = new TeachPanel.TeachMove { TeachTF = tf, OriginalParentTF = tf.parent };
        return new TeachPanel.TeachStage { _teachMoves = new[] { move }, ExplainString = explain, _explainEnum = TeachPanel.ExplainEnum.Bottom };
    }
}
