/*
 * Wraps an Android Java SDK class for Unity: Awake publishes the instance through the static self
 * and calls init with the current activity and true, and Pause then forwards gamePause to that
 * class.
 */
using UnityEngine;
public class BaiduInit : MonoBehaviour
{
    public static BaiduInit self;
    AndroidJavaClass mJavaClass;

    void Start()
    {

    }
    void Awake()
    {
        self = this;
        Initialize();
    }
    void Update()
    {
    }

    public void Initialize()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("Baiduint Initialize");
            // Only set on Android, so Pause on other platforms does nothing.
            mJavaClass = new AndroidJavaClass("com.dorteza.baidusdk.api.BaiDuSDKAPI");

            // Both Java proxies are disposed when this block ends, after init has received the
            // activity.
            using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mJavaClass.CallStatic("init", ajo,true);
            }
        }
    }

    public void Pause()
    {
        if (Application.platform == RuntimePlatform.Android)
            mJavaClass.CallStatic("gamePause");
    }

}
