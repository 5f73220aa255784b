// The start screen's part of the scene: its sub-panels with their scripts, the settings fold-out, and the
// reward pop-up (AchievePanel) the CD key and server rewards show in.
using UnityEngine;

public static partial class SceneData
{
    /// <summary>
    /// Runs first of the five part setters called from Set. It adds scripts to the start screen's
    /// sub-panels, rearranges the settings buttons, hides the entry buttons and rebuilds the reward
    /// pop-up's item table.
    /// </summary>
    static partial void SetStart(UiMgr ui, Data data)
    {
        Start.StartPanel start = ui.startPanel;
        Panel<Start.AboutPanel>(start.AboutPanel);
        // Panel returns the added component, so the help text can be set in the same statement.
        Panel<Start.HelpPanel>(start.HelpPanel).helpText.text = "摇杆移动，按键攻击、跳跃、放技能；打败所有敌人即可过关。";
        Panel<Start.CdkeyPanel>(start.CdKeyPanel);
        Panel<Start.GongGaoPanel>(start.GongGaoPanel);

        // 设置按钮：齿轮展开的按钮都在buttonFather下
        Start.ButtonClick bc = start.buttonClick;
        // With worldPositionStays false, each moved object keeps its local position, rotation and
        // scale under its new parent.
        bc.transform.SetParent(start.SetBtn, false);
        foreach (GameObject b in new[] { bc.MoreGamebtn, bc.Musicbtn, bc.Aboutbtn, bc.Helpbtn, bc.Cdkeybtn })
            b.transform.SetParent(bc.buttonFather, false);
        // The two background-audio toggles move under the music button, so they are shown and
        // hidden together with it.
        bc.BgAudioToOn.transform.SetParent(bc.Musicbtn.transform, false);
        bc.BgAudioToOff.transform.SetParent(bc.Musicbtn.transform, false);

        // 片头2.5秒后才出现
        foreach (Component c in new Component[] { start.StartBtn, start.SetBtn, start.CloseBtn, start.btn360, start.mail, start.activity, start.onLineBag })
            c.gameObject.SetActive(false);

        // 奖励弹框：每种奖励一个图标，带数量的有Text
        AchievePanel.AchiveItemTF items = ui.achievePanel.achiveItems;
        Transform tf = ui.achievePanel.transform;
        ui.achievePanel.waitTime = 2;
        // Object.Destroy is deferred until the end of the frame, so childCount and the child
        // indices stay fixed while this loop runs, and every existing child is reached.
        for (int i = 0; i < tf.childCount; i++) Object.Destroy(tf.GetChild(i).gameObject);
        items.Coin = Pro(tf, "Coin");
        items.Diamond = Pro(tf, "Diamond");
        items.Strong = Pro(tf, "Strong");
        items.PetFood = Pro(tf, "PetFood");
        items.Resurgence = Pro(tf, "Resurgence");
        items.Strength = Pro(tf, "Strength");
        items.VIP = Pro(tf, "VIP");
        items.JueXing = Pro(tf, "JueXing");
        items.Chapter = Pro(tf, "Chapter");
        // Pros names its items by index: "Player" with 3 gives Player0 to Player2.
        items.Player = Pros(tf, "Player", 3);
        items.Pet = Pros(tf, "Pet", 5);
        items.Chips = Pros(tf, "Chip", 7);
        items.Skins = Pros(tf, "Skin", 3);
        items.Wings = Pros(tf, "Wing", 3);
        items.Weapon = new AchievePanel.ItemPros[4];
        // Four weapon groups of three items each. The names join the group index, an underscore
        // and the item index, for example Weapon2_0 to Weapon2_2 for group 2.
        for (int p = 0; p < 4; p++)
            items.Weapon[p] = new AchievePanel.ItemPros { itemPros = Pros(tf, "Weapon" + p + "_", 3) };
    }

    // 开始界面的子面板：挂上脚本，场景里是隐藏的
    static T Panel<T>(Transform t) where T : MonoBehaviour
    {
        // The component is added and filled while the object is still active; the object is hidden
        // only afterwards.
        T panel = t.gameObject.AddComponent<T>();
        LoadUIScene.Fill(panel, t, 1);
        t.gameObject.SetActive(false);
        return panel;
    }

    static AchievePanel.ItemPro Pro(Transform parent, string name)
    {
        // Every reward icon starts hidden. Its count label is the Text added on a child named
        // "num".
        Transform t = LoadUIScene.Child(parent, name, true).transform;
        t.gameObject.SetActive(false);
        return new AchievePanel.ItemPro { TF = t, numTf = TextChild(t, "num").transform };
    }

    static AchievePanel.ItemPro[] Pros(Transform parent, string name, int n)
    {
        var a = new AchievePanel.ItemPro[n];
        // Each entry is built by Pro from the base name plus its index.
        for (int i = 0; i < n; i++) a[i] = Pro(parent, name + i);
        return a;
    }
}
