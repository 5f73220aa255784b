/*
 * Connects Unity to an Android Java SDK class: Awake stores the instance in the static self and
 * calls init with the current activity, and SetLandScape calls isLandScapeLogin with true on it.
 */
using UnityEngine;
public class SanLiuLing : MonoBehaviour
{

    public static SanLiuLing self;
    AndroidJavaClass mJavaClass;

    // Use this for initialization
    void Start()
    {

    }

    void Awake()
    {
        self = this;

        Initialize();
    }
    public void Initialize()
    {


        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("360 Initialize");
            // Only set on Android, so SetLandScape elsewhere does nothing.
            mJavaClass = new AndroidJavaClass("com.dorteza.sdk360.api.SDK360API");

            // The UnityPlayer class and activity proxies are disposed as soon as init returns.
            using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
                mJavaClass.CallStatic("init", ajo);//不带回调
        }
    }

    public void SetLandScape()
    {
        if (Application.platform == RuntimePlatform.Android)
            mJavaClass.CallStatic("isLandScapeLogin", true);
    }
}
