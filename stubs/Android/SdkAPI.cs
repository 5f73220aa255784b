// Stand-in for Java com.joym.gamecenter.sdk.offline.api.SdkAPI (game centre): no server, so CD keys are refused; the pack list is the file packs.json when there is one, and nothing else arrives.
using System.IO;
using UnityEngine;

namespace com.joym.gamecenter.sdk.offline.api
{
    public static class SdkAPI
    {
        // 回调发给这个GameObject
        const string CallbackObject = "AldeniaManager";

        public static void initAPIT(AndroidJavaObject activity, int appId, string s) { }

        public static string getChannelId() { return string.Empty; }

        public static string getUid() { return string.Empty; }

        public static void getCDKeyT(string cdkey, string callback)
        {
            GameObject.Find(CallbackObject).SendMessage(callback, "{\"status\":0}");
        }

        // 运营的礼包配置：当前目录下有 packs.json 就把它的内容回给游戏，没有就不回
        public static void getPacksListT(string callback)
        {
            if (File.Exists("packs.json")) GameObject.Find(CallbackObject).SendMessage(callback, File.ReadAllText("packs.json"));
        }

        public static void setPlayerScore(int score) { }

        public static void setPlayerDayCharge(int dayCharge) { }

        public static void setPlayerTotalPrice(int totalPrice) { }

        public static void setPlayerLevel(int level) { }

        public static void setPlayerDropCount(string prop) { }

        public static void getAdPage() { }

        public static void showInitAdByPositionT(int uiPos) { }

        public static void getMailPage() { }

        public static int getNeverReadMailNum() { return 0; }

        public static bool getActivityPage() { return false; }
    }
}
