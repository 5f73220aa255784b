// Stand-in for Java com.joym.PaymentSdkV2.PaymentJoy (billing SDK): no purchase pays unless a test calls SetNextChargePaid.
using UnityEngine;

namespace com.joym.PaymentSdkV2
{
    public static class PaymentJoy
    {
        static string handleName;
        static bool nextPaid;

        // 测试用：下一次计费成功
        public static void SetNextChargePaid()
        {
            nextPaid = true;
        }

        public static void onCreate(AndroidJavaObject activity) { }

        public static void setHandleName(string name)
        {
            handleName = name;
        }

        public static void doCharge(int chargeIndex)
        {
            string result = nextPaid ? "1" : "2";
            nextPaid = false;
            GameObject.Find(handleName).SendMessage("handleResult", result);
        }

        public static void doCharge(int chargeIndex, string channel)
        {
            doCharge(chargeIndex);
        }

        // 计费渠道是否先弹确认框：环境变量 BWC 为 1 时是，否则不是（只换确认步骤，从不付费）
        public static bool getBwc() { return System.Environment.GetEnvironmentVariable("BWC") == "1"; }

        public static string getPayType() { return "SMS"; }

        public static bool IsHaveInternet(AndroidJavaObject activity) { return false; }

        public static bool isCT() { return false; }

        // 无SIM卡：不是联通
        public static string getPcardType(AndroidJavaObject activity) { return string.Empty; }

        public static bool isMusicon() { return true; }

        public static bool haveMoreGame() { return false; }

        public static void initOperator(AndroidJavaObject activity) { }

        public static void setMobileNet(AndroidJavaObject activity, bool open) { }

        // 没有退出对话框
        public static void exitGame(AndroidJavaObject activity) { }

        public static string getaboutstr() { return "单机版 1.0"; }
    }
}
