// The hero and weapon select screens, the "become stronger" button and the auto-fight switch: tables and children found by index.
using UnityEngine;
using UnityEngine.UI;
using RoleSelect;
using WeaponSelect;

public static partial class SceneData
{
    /// <summary>
    /// Fills the hero select, weapon select, strong-button and auto-fight parts. Every hero table
    /// is indexed 0 to 3, and only the three guobao or fruit slots stop at 2.
    /// </summary>
    static partial void SetRole(UiMgr ui, Data data)
    {
        // 选人界面：4个角色，皮肤300钻石
        RoleSelectPanel role = ui.roleSelectPanel;
        // Four heroes with item ids 101 to 104. Their billing points 13, 7, 8 and 13 match the XC,
        // XG and GB ids set on the upgrade button below.
        role.PlayerItemId = new[] { 101, 102, 103, 104 };
        role.player_sdkId = new[] { 13, 7, 8, 13 };
        // The skin tables have three entries, one fewer than the hero tables.
        role.skinPrice = new[] { 300, 300, 300 };
        role.skinItemId = new[] { 201, 202, 203 };
        role.cameraTF.gameObject.AddComponent<Animator>();

        MovePlayer move = role.movePlayer;
        move.showMove = 600;
        move.moveTm = 0.3f;
        // guobaoParents has only three slots, so the p < 3 checks below keep hero 3 without one.
        move.PlayerTFs = new Transform[4];
        move.mechaParents = new Transform[4];
        move.guobaoParents = new Transform[3];
        for (int p = 0; p < 4; p++)
        {
            move.PlayerTFs[p] = LoadUIScene.Child(move.PlayerTF, "Player" + p, true).transform;
            move.mechaParents[p] = LoadUIScene.Child(move.PlayerTFs[p], "mecha", true).transform;
            if (p < 3) move.guobaoParents[p] = LoadUIScene.Child(move.PlayerTFs[p], "guobao", true).transform;

            // 角色展示模型
            Transform pre = ui.RolesPre[p];
            LoadUIScene.Child(pre, "body").AddComponent<Animator>();
            UIPlayers show = pre.gameObject.AddComponent<UIPlayers>();
            show.id = p;
            // Each hero model gets four weapon slots, two wing points and one effect point as
            // plain children. Fill runs afterwards and so keeps all of them.
            show.weapons = new UIPlayers.WeaponClass[4];
            for (int w = 0; w < 4; w++)
                show.weapons[w] = new UIPlayers.WeaponClass { TFs = new[] { LoadUIScene.Child(pre, "weapon" + w).transform } };
            show.WingPos = new[] { LoadUIScene.Child(pre, "wing0").transform, LoadUIScene.Child(pre, "wing1").transform };
            show.EffectTF = new[] { LoadUIScene.Child(pre, "effect").transform };
            LoadUIScene.Fill(show, pre, 1);
            if (p < 3)
            {
                LoadUIScene.Child(ui.FruitPre[p], "body").AddComponent<Animator>();
                LoadUIScene.Fill(ui.FruitPre[p].gameObject.AddComponent<UIFruit>(), ui.FruitPre[p], 1);
            }
        }

        // The property panel gets two names, a rank child and a skill name for each hero.
        property pro = role.pro;
        pro.nameStr = new property.TwoName[4];
        pro.Ranks = new Transform[4];
        pro.SkillNames = new string[4];
        for (int p = 0; p < 4; p++)
        {
            pro.nameStr[p] = new property.TwoName { oldName = "角色" + p, newName = "进化角色" + p };
            pro.Ranks[p] = LoadUIScene.Child(pro.transform, "Rank" + p, true).transform;
            pro.SkillNames[p] = "技能" + p;
        }

        // 升级：1-19级金币(200+50*级)，20级起钻石(10+2*(级-20))
        UpgradeBtn up = role.upgradeBtn;
        // All four heroes share the same cost settings, with diamonds starting at level 20.
        up.upGradeNeed = new UpgradeBtn.upCost[4];
        for (int p = 0; p < 4; p++)
            up.upGradeNeed[p] = new UpgradeBtn.upCost { CoinBase = 200, CoinAddWithLevel = 50, DiamondBase = 10, DiamondAddWithLevel = 2, CoinBecomeDiamondLevel = 20 };
        up.XC_SdkID = 7;
        up.XG_SdkID = 8;
        up.GB_SdkID = 13;
        up.bagsSdkID = new[] { 7, 8 };
        up.lockCost.gameObject.AddComponent<Text>();
        up.evolveCost.gameObject.AddComponent<Text>();
        // The one-key button is moved into the box that shows and hides it.
        up.OneKeyBtn.transform.SetParent(up.OneKeyTF, false);

        ChangeSkin skin = role.changeSkin;
        skin.gameObject.AddComponent<Animator>();

        // 头像：子物体按角色顺序，第一个子物体是头像，头像的第一个子物体是选中框
        HeadBtn head = LoadUIScene.Child(role.transform, "HeadBtn", true).AddComponent<HeadBtn>();
        head.TopPosY = 20;
        head.moveTime = 0.2f;
        // Children are named Head0 to Head3 in hero order, each with Img/Select below.
        for (int p = 0; p < 4; p++)
            LoadUIScene.Child(Path(head.transform, "Head" + p + "/Img"), "Select", true);

        // 武器选择：每人4把，武器1、2钻石购买，武器3计费点购买；升级花费见 SceneData 的 playerWeaponCosts
        WeaponSelectPanel weapon = ui.weaponSelectPanel;
        weapon.weaponPrices = new WeaponSelectPanel.WeaponPrice[4];
        weapon.weaponPrefab = new WeaponSelectPanel.RoleWeaponPrefab[4];
        weapon.weaponItemIds = new WeaponSelectPanel.WeaponItemId[4];
        // Weapon billing points are 24, 25 and 26, three entries for four weapons per hero.
        weapon.WeaponSdkId = new[] { 24, 25, 26 };
        WeaponInfo info = weapon.weaponInfo;
        info.playerSkillName = new WeaponInfo.PlayerSkillName[4];
        info.Names = new WeaponInfo.Name[4];
        info.Ranks = new Transform[4];
        info.SkillImgs = new[] { LoadUIScene.Child(info.transform, "Skill0", true).AddComponent<Image>(), LoadUIScene.Child(info.transform, "Skill1", true).AddComponent<Image>() };
        info.SkillNames = new[] { TextChild(info.transform, "SkillName0"), TextChild(info.transform, "SkillName1") };
        for (int p = 0; p < 4; p++)
        {
            weapon.weaponPrices[p] = new WeaponSelectPanel.WeaponPrice { Price = new[] { 100, 200, 300 } };
            // Hero p's weapon w has item id 300 + 4p + w. Hero 2, for example, gets 308 to 311, so
            // all sixteen ids are different.
            weapon.weaponItemIds[p] = new WeaponSelectPanel.WeaponItemId { ItemId = new[] { 300 + 4 * p, 301 + 4 * p, 302 + 4 * p, 303 + 4 * p } };
            weapon.weaponPrefab[p] = new WeaponSelectPanel.RoleWeaponPrefab { WeaponPrefabs = new Transform[4] };
            info.playerSkillName[p] = new WeaponInfo.PlayerSkillName { DefaultName = "普攻", weaponSkillNames = new WeaponInfo.WeaponSkillNames[3] };
            info.Names[p] = new WeaponInfo.Name { nameStr = new string[4] };
            for (int w = 0; w < 4; w++)
            {
                // Every weapon prefab is named by hero and weapon, for example Weapon2_3. It sits
                // under the Prefabs root with a WeaponEffects.
                weapon.weaponPrefab[p].WeaponPrefabs[w] = LoadUIScene.Prefab("Weapon" + p + "_" + w, typeof(WeaponEffects)).transform;
                info.Names[p].nameStr[w] = "武器" + p + "_" + w;
                // Weapon 0 has no skill-name entry. Weapons 1 to 3 go into slots 0 to 2 of
                // weaponSkillNames.
                if (w == 0) continue;
                info.playerSkillName[p].weaponSkillNames[w - 1] = new WeaponInfo.WeaponSkillNames { FirstSkillName = "技能A" + w, SecondSkillName = "技能B" + w };
            }
        }
        for (int w = 0; w < 4; w++)
            info.Ranks[w] = LoadUIScene.Child(info.transform, "Rank" + w, true).transform;

        // 按钮在各自显隐的框里
        BtnCtl btn = weapon.btnCtl;
        // Each button and its price or count text is reparented into the box that toggles them.
        btn.unLock.transform.SetParent(btn.UnlockBtn, false);
        btn.PriceMoney.transform.SetParent(btn.UnlockBtn, false);
        btn.upgrade.transform.SetParent(btn.UpgradeBtn, false);
        btn.UpgradeNum.transform.SetParent(btn.UpgradeBtn, false);
        btn.oneKey.transform.SetParent(btn.OneKeyTF, false);
        btn.OneKeyMoney.transform.SetParent(btn.OneKeyTF, false);

        MoveWeapon moveWeapon = weapon.moveWeapon;
        moveWeapon.showMove = 400;
        moveWeapon.moveTm = 0.3f;
        moveWeapon.Parents = new Transform[4];
        moveWeapon.WeaponTFs = new Transform[4];
        for (int w = 0; w < 4; w++)
        {
            // Weapon w is child "Weapon" + w under WeaponTF and has a "model" child as its parent
            // point.
            moveWeapon.WeaponTFs[w] = LoadUIScene.Child(moveWeapon.WeaponTF, "Weapon" + w, true).transform;
            moveWeapon.Parents[w] = LoadUIScene.Child(moveWeapon.WeaponTFs[w], "model", true).transform;
        }

        // 武器按钮：子物体是按钮，WeaponImg 是各按钮的图，图的第一个子物体是选中框；灵动足只有两把
        SetWeaponImgs(weapon.weaponImgClick, 4);
        // The second weapon strip has two buttons where the first has four.
        SetWeaponImgs(weapon.weaponImgClickZs, 2);

        // 我要变强：选关界面上的按钮
        GameObject strong = LoadUIScene.Child(ui.CapterPanelTF.transform, "StrongBtn", true);
        // The strong button is placed on the chapter panel. Fill gives it placeholders for every
        // field it leaves null.
        LoadUIScene.Fill(strong.AddComponent<StrongBtn>(), strong.transform, 1);

        // 自动战斗（VIP）：战斗界面上，两个状态各一个按钮
        GameObject autoGo = LoadUIScene.Child(ui.gamePanel.transform, "AutoFight", true);
        // The auto-fight object holds Children/NotFight/btn and Children/AlreadyFight/btn, one
        // button per state, plus a Tip.
        GamePanel.AutoFight auto = autoGo.AddComponent<GamePanel.AutoFight>();
        auto.ChildrenTF = Path(autoGo.transform, "Children");
        auto.NotFight = Path(auto.ChildrenTF, "NotFight");
        auto.AlreadyFight = Path(auto.ChildrenTF, "AlreadyFight");
        auto.notAuto = Path(auto.NotFight, "btn").gameObject;
        auto.alreadyAuto = Path(auto.AlreadyFight, "btn").gameObject;
        auto.Tip = Path(autoGo.transform, "Tip");
    }

    /// <summary>
    /// Builds n buttons, Btn0 onward, each with an Img and Img/Select. It then builds a four-entry
    /// table, one per hero, each holding n blank sprites, so sprite i lines up with button i.
    /// </summary>
    static void SetWeaponImgs(Transform tf, int n)
    {
        WeaponImgClick click = tf.gameObject.AddComponent<WeaponImgClick>();
        click.TopPosY = 20;
        click.moveTime = 0.2f;
        click.WeaponImg = new Image[n];
        for (int i = 0; i < n; i++)
        {
            GameObject btn = LoadUIScene.Child(tf, "Btn" + i, true);
            btn.AddComponent<Button>();
            click.WeaponImg[i] = LoadUIScene.Child(btn.transform, "Img", true).AddComponent<Image>();
            LoadUIScene.Child(click.WeaponImg[i].transform, "Select", true);
        }
        click.weapons = new WeaponImgClick.Weapons[4];
        for (int p = 0; p < 4; p++)
            click.weapons[p] = new WeaponImgClick.Weapons { WeaponImgs = (Sprite[])LoadUIScene.Assets(typeof(Sprite), n) };
    }
}
