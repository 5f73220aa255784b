/*
 * Checks saving and loading: the values a new save starts with, and that every saved Data field
 * survives SetSaveData then SetLoadData. It also checks that progress is found again when a later
 * start reads the same file, and that analytics lines reach the console. Walk and Value use
 * reflection over Data's public fields, keeping those whose type or array element type shares
 * ObscuredInt's namespace or is SavePlayer or WeaponProperty, and recursing into those two.
 * Game.Start with a path uses that save file, so a test can seed it or read it back.
 */
using System;
using System.IO;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using com.joym.PaymentSdkV2;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void NewSaveStartsWithDefaults()
    {
        Game.Start();
        Data d = Data.self;
        Assert.Equal(new[] { 1000, 20, 20 }, new[] { (int)d.saveCoin, (int)d.saveDiamond, (int)d.saveStrength });
        Assert.Equal(new[] { -1, -1, -1, -1 }, new[] { (int)d.savePassChapterI, (int)d.savePetI, (int)d.saveGameTeachI, (int)d.saveEquipPetI });
        Assert.Equal(new[] { 1, 0, 0, 0 }, Array.ConvertAll(d._savePlayers, p => (int)p.level));
        Assert.Equal(1, (int)d._savePlayers[3].saveWeapons[3].weaponLevel);
        Assert.True(d.saveIsMusic && d.saveIsSkills[0] && !d.saveIsSkills[1]);
        Assert.Equal(1, (int)d.saveSuiPian[(int)Data.Temp_SP.BL]);
    }

    // every saved value of Data (the Obscured fields, their arrays, the saved heroes and weapons) gets a
    // value of its own, is saved, cleared and loaded back
    [Fact]
    public void EveryKeyRoundTrips()
    {
        Game.Start();
        Data d = Data.self;
        int n = 2000;
        // Each int gets the next number counting up from 2001, and each string gets "t" plus the
        // next number, so no two values match. Bools become true, and the returned text records
        // every value.
        string saved = Walk(d, t => t == typeof(ObscuredInt) ? (ObscuredInt)(++n) : t == typeof(ObscuredBool) ? (ObscuredBool)true : (object)(ObscuredString)("t" + ++n));
        d.SetSaveData();
        // Clearing to 0, false and empty means any field that SetLoadData does not read back
        // leaves the final text different.
        Walk(d, t => t == typeof(ObscuredInt) ? (ObscuredInt)0 : t == typeof(ObscuredBool) ? (ObscuredBool)false : (object)(ObscuredString)"");
        d.SetLoadData();
        Assert.Equal(saved, Walk(d, null));
    }

    [Fact]
    public void ProgressSavedByQuitIsThereAtNextStart()
    {
        string path = Path.GetTempFileName();
        try
        {
            Game.Start(path);
            Game.Click("UiMgr/Canvas/startPanel/onLineBag/getRewards");
            EngineHost.Quit();
            Game.Start(path);
            // The online bag reward takes 1000 coins to 1200, and that value must come back from
            // the file on the second start.
            Assert.Equal(1200, (int)Data.self.saveCoin);
            Game.NoErrors();
        }
        finally { File.Delete(path); }
    }

    // 日志（Logment）：翻页、充值、消耗、结算，每条一行 Debug.Log
    [Fact]
    public void AnalyticsRecordsAreWritten()
    {
        string path = Path.GetTempFileName();
        // The seed line is tab-separated as key, type letter, value.
        File.WriteAllText(path, "PassChapterI\ti\t3\n");   // 教学已过
        var log = new StringWriter();
        TextWriter stdout = Console.Out;
        // The log lines are read from the console, so output is redirected here and restored in
        // finally even when the run fails.
        Console.SetOut(log);
        try
        {
            Game.Start(path);
            Game.Click("UiMgr/Canvas/startPanel/StartBtn/0");
            Game.Click("UiMgr/Canvas/roleSelectPanel/upgradeBtn/Upgrade");
            Game.Click("UiMgr/Canvas/roleSelectPanel/next");
            PaymentJoy.SetNextChargePaid();
            GameObject.Find("AldeniaManager").SendMessage("discount", "{\"chargeId\":3,\"data\":\"1_1_66\"}");
            Game.Click("UiMgr/Canvas/weaponSelectPanel/next");
            Game.Click("UiMgr/Canvas/CapterPanelTF/capterTF/capterRTF/Chapter3/capBtn");
            // Checks up to 60 times, one wait apiece, for the death panel while the player stands
            // still.
            for (int i = 0; i < 60 && !UiMgr.Self.deadTop.gameObject.activeSelf; i++) EngineHost.Wait(1);   // 站着不动，被敌人打死
            EngineHost.Wait(2);
            Game.Click("UiMgr/Canvas/deadTop/deadPanel/close");
            EngineHost.Wait(3);
        }
        finally
        {
            Console.SetOut(stdout);
            File.Delete(path);
        }
        string s = log.ToString();
        // (?m) makes ^ match at each line start, so each record must begin its own line.
        Assert.Matches("(?m)^ConsumeLog .*consumeItem=\\d+_2_\\d+_4_", s);
        Assert.Matches("(?m)^PageLog type=2 OriPage=选人界面 GoalPage=武器选择界面", s);
        Assert.Matches("(?m)^ChargeLog chargeCnt=0 sdkId=3 ", s);
        Assert.Matches("(?m)^DeathLog .*capterLevel=4 .*result=0 ", s);
        Game.NoErrors();
    }

    static bool Saved(Type t)
    {
        return t.IsArray ? Saved(t.GetElementType()) : t.Namespace == typeof(ObscuredInt).Namespace || t == typeof(Data.SavePlayer) || t == typeof(Data.WeaponProperty);
    }

    // the saved fields as "name=value" text, after setting each plain value to make(type) when make is given
    static string Walk(object o, Func<Type, object> make)
    {
        string s = "";
        foreach (FieldInfo f in o.GetType().GetFields())
        {
            if (!Saved(f.FieldType)) continue;
            if (!f.FieldType.IsArray)
            {
                s += f.Name + "=" + Value(f.GetValue(o), f.FieldType, v => f.SetValue(o, v), make);
                continue;
            }
            Array a = (Array)f.GetValue(o);
            for (int i = 0; i < a.Length; i++)
            {
                int j = i;
                s += f.Name + i + "=" + Value(a.GetValue(i), f.FieldType.GetElementType(), v => a.SetValue(v, j), make);
            }
        }
        return s;
    }

    static string Value(object v, Type t, Action<object> set, Func<Type, object> make)
    {
        // Saved heroes and weapons are walked recursively and wrapped in braces. Plain values are
        // replaced through set when make is given, then written followed by a space.
        if (t == typeof(Data.SavePlayer) || t == typeof(Data.WeaponProperty)) return "{" + Walk(v, make) + "}";
        if (make != null) set(v = make(t));
        return v + " ";
    }
}
