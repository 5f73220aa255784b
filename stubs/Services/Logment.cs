// Stand-in for the analytics SDK Logment: each record becomes one Debug.Log line of name=value fields.
using System.Reflection;
using UnityEngine;

public class Logment
{
    public static Logment self = new Logment();

    public void setPageGoto(PageLog log) { Write(log); }

    public void setCharge(ChargeLog log) { Write(log); }

    public void setConsumeLog(ConsumeLog log) { Write(log); }

    public void setDeathLog(DeathLog log) { Write(log); }

    void Write(object log)
    {
        string line = log.GetType().Name;
        foreach (FieldInfo f in log.GetType().GetFields())
            line += " " + f.Name + "=" + f.GetValue(log);
        Debug.Log(line);
    }
}

// 页面跳转日志
public class PageLog
{
    public int type;
    public string OriPage;
    public string GoalPage;
    public string remark;
}

// 充值日志
public class ChargeLog
{
    public int chargeCnt;
    public int sdkId;
    public int capterLevel;
    public string consumeItem;
    public int uiPos;

    public ChargeLog() { }

    public ChargeLog(int sdkId) { this.sdkId = sdkId; }

    public ChargeLog(int sdkId, int chargeCnt)
    {
        this.sdkId = sdkId;
        this.chargeCnt = chargeCnt;
    }
}

// 消耗日志
public class ConsumeLog
{
    public int itemID;
    public int capterLevel;
    public int ConsumeCardNum;
    public int consumeDiamond;
    public string consumeItem;
    public int uiPos;
    public int capterMaxLevel;

    public ConsumeLog() { }

    // 六个数以_连接，同手写的consumeItem
    public ConsumeLog(int a, int b, int c, int d, int e, int f)
    {
        consumeItem = a + "_" + b + "_" + c + "_" + d + "_" + e + "_" + f;
    }
}

// 结算日志
public class DeathLog
{
    public int score;
    public int distance;
    public int capterLevel;
    public int reviveCnt;
    public string itemConsume;
    public int diamond;
    public int result;
    public string itemHave;
    public int achieveStar;
    public int coinGet;
    public int capterTime;
    public int hard;
    public string heroProperty;
}
