// Stand-ins for the Java channel SDKs com.dorteza.sdk360.api.SDK360API, com.dorteza.anzhisdk.AnZhiSDK, com.dorteza.baidusdk.api.BaiDuSDKAPI: sign-ins never call back.
using UnityEngine;

namespace com.dorteza.sdk360.api
{
    public static class SDK360API
    {
        public static void init(AndroidJavaObject activity) { }

        public static void isLandScapeLogin(bool landScape) { }
    }
}

namespace com.dorteza.anzhisdk
{
    public static class AnZhiSDK
    {
        public static void init(AndroidJavaObject activity) { }

        public static void login() { }
    }
}

namespace com.dorteza.baidusdk.api
{
    public static class BaiDuSDKAPI
    {
        public static void init(AndroidJavaObject activity, bool b) { }

        public static void gamePause() { }
    }
}
