// What the scene "LoadUI" holds in its inspector fields and children: the tables of heroes, weapons, pets,
// chapters and prices, the hero and coin prefabs, and the children the panels find by name. Plain values.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneData
{
    /// <summary>
    /// Entry point for filling the scene. It fills the price table, the prefabs, heroes, pets,
    /// chapters, gift controllers and named children, then calls the five part setters in the order
    /// start, role, pet, chapter, shop. Those setters read fields assigned here, so this order
    /// matters.
    /// </summary>
    public static void Set(Data data, ReadData readData, UiMgr ui, Transform prefabs)
    {
        // 计费点：sdkId, 价格(元), 数量
        readData.thingItem = new ThingItem[30];
        // Starts all 30 billing points with the defaults sdkId = ItemId = i + 1, price 6 and count
        // 1. The Item calls below then overwrite only some of them.
        for (int i = 0; i < 30; i++)
            readData.thingItem[i] = new ThingItem { sdkId = i + 1, ItemId = i + 1, Price = 6, level = 1, name = "礼包" + (i + 1) };
        // Writes to index sdkId - 1, so sdkId 1 changes thingItem[0] to price 2 and count 2000.
        Item(readData, 1, 2, 2000, "2000金币");
        Item(readData, 2, 6, 8000, "8000金币");
        Item(readData, 3, 2, 20, "20钻石");
        Item(readData, 4, 6, 66, "66钻石");
        Item(readData, 5, 10, 120, "120钻石");
        Item(readData, 29, 30, 3888, "3888钻石");
        Item(readData, 30, 30, 1, "VIP");

        // Each prefab is built with the listed component types, here a TrailRenderer and a Coin.
        data.GoldCoinObj = LoadUIScene.Prefab("GoldCoin", typeof(TrailRenderer), typeof(Coin));
        data.bottleObj = LoadUIScene.Prefab("Bottle");
        foreach (string n in new[] { "uiHurtNumObj", "uiCritHurtNumObj", "uiDebuffHurtNumObj" })
        {
            GameObject num = LoadUIScene.Prefab(n, typeof(UINumber));
            // Every number prefab gets five digit slots, num0 to num4, each with an Image.
            for (int d = 0; d < 5; d++) LoadUIScene.Child(num.transform, "num" + d, true).AddComponent<Image>();
            // The prefab's name doubles as a Data field name. GetField with no binding flags finds
            // only public fields, so Data needs public fields with exactly these three names.
            typeof(Data).GetField(n).SetValue(data, num);
        }

        // 角色：4个，每人4把武器
        data.players = new Player[4];
        ui.PlayerProperty = new UiMgr.playerProperty[4];
        ui.playerWeaponCosts = new UiMgr.PlayerWeaponCost[4];
        ui.RolesPre = new Transform[4];
        // Sized 3 while there are four heroes; the loop below fills FruitPre only for p < 3.
        ui.FruitPre = new Transform[3];   // 灵动足没有果宝
        for (int p = 0; p < 4; p++)
        {
            GameObject go = LoadUIScene.Prefab("Player" + p, typeof(Rigidbody), typeof(CapsuleCollider));
            go.layer = LayerMask.NameToLayer("Player");
            LoadUIScene.Child(go.transform, "body").AddComponent<Animator>();
            Player player = go.AddComponent<Player>();
            player.id = p;
            // Only hero 0 is owned at the start.
            player.isStartOwn = p == 0;
            // Base HP rises by 200 per hero index: hero 0 has 1000, hero 3 has 1600.
            player.maxHpBase = 1000 + 200 * p;
            player.maxHpAddWithLevel = 100;
            player.weapons = new Player.Weapon[4];
            for (int w = 0; w < 4; w++)
                player.weapons[w] = new Player.Weapon { attackBase = 100 + 20 * w, attackAddWithLevel = 10, critRateBase = 0.05f, critRateAddWithLevel = 0.01f };
            player._Skills = new Skill[8];
            for (int s = 0; s < 8; s++)
            {
                GameObject skill = LoadUIScene.Child(go.transform, "Skill" + s);
                skill.SetActive(false);
                // Each of the eight skills starts hidden and is filled from its own child, Skill0
                // to Skill7.
                LoadUIScene.Fill(player._Skills[s] = skill.AddComponent<Skill>(), skill.transform, 1);
            }
            LoadUIScene.Fill(player, go.transform, 1);
            data.players[p] = player;

            var prop = new UiMgr.playerProperty { maxDefenseBase = 20, DefenseAddWithLevel = 2, maxSkillHurtBase = 100, SkillHurtAddWithLevel = 10, powerCoeffi = 1, RoleMaxlevel = 30 };
            prop.WeaponProperty = new UiMgr.weaponProperty[4];
            for (int w = 0; w < 4; w++) prop.WeaponProperty[w] = new UiMgr.weaponProperty { arpBase = 10, arpAddWithLevel = 1 };
            prop.HP = new UiMgr.Propertys { BaseValue = 1000, MaxValue = 5000 };
            prop.SkillHurt = new UiMgr.Propertys { BaseValue = 100, MaxValue = 500 };
            prop.Defense = new UiMgr.Propertys { BaseValue = 20, MaxValue = 100 };
            ui.PlayerProperty[p] = prop;

            var cost = new UiMgr.PlayerWeaponCost { oneWeaponCosts = new UiMgr.OneWeaponCost[4] };
            for (int w = 0; w < 4; w++)
            {
                // Four upgrade costs per weapon. Per the comment, the first (800) is paid in gold
                // for level 1 to 2, and the other three in diamonds, up to level 5.
                cost.oneWeaponCosts[w] = new UiMgr.OneWeaponCost { UpgradeCosts = new[] { 800, 30, 50, 80 } };   // 1级升2级用金币，之后用钻石，5级满
            }
            ui.playerWeaponCosts[p] = cost;
            ui.RolesPre[p] = LoadUIScene.Prefab("Role" + p).transform;
            if (p < 3) ui.FruitPre[p] = LoadUIScene.Prefab("Fruit" + p).transform;
        }

        // 宠物：5个
        data.pets = new Pet[5];
        ui.upPetCost = new upPetNeedCost[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject go = LoadUIScene.Prefab("Pet" + i);
            Pet pet = go.AddComponent<Pet>();
            pet.id = i;
            // Every pet gets the same two buffs, max HP and attack, each with its own base and
            // per-level increase.
            pet.buffs = new[] { new Buff { type = Buff.Type.MaxHp, numBase = 100, numAddWithLevel = 20 }, new Buff { type = Buff.Type.Attack, numBase = 10, numAddWithLevel = 5 } };
            LoadUIScene.Fill(pet, go.transform, 1);
            data.pets[i] = pet;
            // maxLevel 15 is also the level the free pet trial in ChapterMgr.SetLoadMainChapter
            // sets for the pet it lends.
            ui.upPetCost[i] = new upPetNeedCost { coinBase = 1000, coinAddWithLevel = 200, petFoodBase = 5, diamondBase = 50, costCliff = 1.5f, maxLevel = 15 };
        }

        // 关卡：30个，每3关一个Boss
        ChapterMgr chapters = ui.transform.Find("ChapterMgr").GetComponent<ChapterMgr>();
        chapters.mainChapters = new ChapterMgr.Chapter[30];
        ui.PlayerDialogues = new UiMgr.dialogue[30];
        for (int c = 0; c < 30; c++)
        {
            // enemyLevelI is c / 3 and isBoss is c % 3 == 2. For example, chapters 0, 1 and 2 get
            // enemy level 0, and chapter 2 is the boss. That makes chapters 2, 5, … 29 bosses, ten
            // in all. mapObj stays null, so SetLoadMainChapter makes an empty object in place of a
            // map.
            var chapter = new ChapterMgr.Chapter { chapterType = ChapterMgr.ChapterType.Normal, enemyLevelI = c / 3, isBoss = c % 3 == 2, bgAC = new AudioClip(), bossLockClip = new AudioClip() };
            chapter.winGains = new[]
            {
                new ChapterMgr.Chapter.WinGain { minNum = 100, maxNum = 200, thingType = ChapterMgr.Chapter.ThingType.Coin },
                new ChapterMgr.Chapter.WinGain { minNum = 1, maxNum = 5, thingType = ChapterMgr.Chapter.ThingType.Diamond },
                new ChapterMgr.Chapter.WinGain { minNum = 1, maxNum = 3, thingType = ChapterMgr.Chapter.ThingType.PetFood },
            };
            chapters.mainChapters[c] = chapter;
            // Creates one dialogue per chapter and fills each from the ui transform.
            LoadUIScene.Fill(ui.PlayerDialogues[c] = new UiMgr.dialogue(), ui.transform, 1);
        }

        // 界面上的礼包入口与按名字找的子物体
        foreach (Component panel in new Component[] { ui.startPanel, ui.roleSelectPanel, ui.weaponSelectPanel, ui.CapterPanelTF, ui.deadTop, ui.gamePanel, ui.petSelectPanel, ui.mallCenter, ui.GameWinPanelTF })
            LoadUIScene.Fill(panel.gameObject.AddComponent<GiftController>(), panel.transform, 1);
        foreach (string path in new[] { "ThreeBody/Diamond/ImaBtn", "ThreeBody/coin/ImaBtn", "ThreeBody/strength/ImaBtn" })
            Path(TopComponent.self != null ? TopComponent.self.transform : ui.transform.Find("Canvas/TopComponent"), path);
        TextChild(ui.tipPanel.transform, "Text");
        TextChild(ui.tipMessage.transform, "Text");
        TextChild(LoadUIScene.Child(ui.tipMessage.transform, "sure", true).transform, "Text");
        LoadUIScene.Child(ui.tipMessage.transform, "cancel", true);
        LoadUIScene.Child(ui.tipMessage.transform, "close", true);
        LoadUIScene.Child(ui.upSuccessPanel.transform, "up", true);
        LoadUIScene.Child(ui.upSuccessPanel.transform, "adv", true);
        TextChild(ui.loadPanel.transform, "Text");
        TextChild(ui.startPanel.StartBtn, "0");
        TextChild(ui.startPanel.btn360, "0");
        // These goods ids are the same billing points whose prices and counts were set by the Item
        // calls above.
        foreach (int id in new[] { 1, 2, 3, 4, 5, 29 })
            TextChild(LoadUIScene.Child(ui.mallCenter.transform, "goods" + id, true).transform, "Text");
        LoadUIScene.Child(ui.mallCenter.transform, "close", true);
        // 飘字提示的预制体
        GameObject word = LoadUIScene.Child(prefabs, "ShowWordTips", true);
        // Added before ShowWordTips, so the pop-up's CanvasGroup already exists when that
        // component is added.
        word.AddComponent<CanvasGroup>();
        ShowWordTips tips = word.AddComponent<ShowWordTips>();
        // The cast needs the child's transform to be a RectTransform; on a plain Transform it
        // throws an InvalidCastException.
        tips.thisTF = (RectTransform)word.transform;
        tips.wordTip = TextChild(word.transform, "Text");
        ui.panelShowTips.showWordTips = word;

        // The part setters run after everything above, in this order, because they read ui and
        // data fields assigned here.
        SetStart(ui, data);
        SetRole(ui, data);
        SetPet(ui, data);
        SetChapter(ui, data);
        SetShop(ui, data);
    }

    // each part of the scene, in its own file
    static partial void SetStart(UiMgr ui, Data data);
    static partial void SetRole(UiMgr ui, Data data);
    static partial void SetPet(UiMgr ui, Data data);
    static partial void SetChapter(UiMgr ui, Data data);
    static partial void SetShop(UiMgr ui, Data data);

    static void Item(ReadData readData, int sdkId, float price, int num, string name)
    {
        // Billing ids are 1-based and valid from 1 to 30. The level field stores the quantity
        // given as num.
        ThingItem item = readData.thingItem[sdkId - 1];
        item.Price = price;
        item.level = num;
        item.name = name;
    }

    // the children along a path, made where they are missing
    public static Transform Path(Transform t, string path)
    {
        // Walks one segment at a time, using the existing child where Find succeeds.
        // "ThreeBody/coin/ImaBtn" goes three levels deep and returns the ImaBtn transform.
        foreach (string name in path.Split('/'))
            t = t.Find(name) ?? LoadUIScene.Child(t, name, true).transform;
        return t;
    }

    public static Text TextChild(Transform parent, string name)
    {
        // Adds a Text to the named child and returns that Text.
        return LoadUIScene.Child(parent, name, true).AddComponent<Text>();
    }
}
