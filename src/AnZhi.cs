/*
 * Bridges Unity to an Android Java SDK class: Awake stores the instance in the static self, then
 * passes the current Unity activity to the class's static init, and Login later calls the class's
 * static login.
 */
using UnityEngine;
public class AnZhi : MonoBehaviour {
    public static AnZhi self; 

    AndroidJavaClass mJavaClass;
 
	// Use this for initialization
	void Start () {
	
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
            Debug.Log("anzhi Initialize");
            // Only set on Android; Login elsewhere does nothing.
            mJavaClass = new AndroidJavaClass("com.dorteza.anzhisdk.AnZhiSDK");

            // The using blocks dispose the Java proxies for UnityPlayer and its activity once init
            // returns.
            using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
                mJavaClass.CallStatic("init", ajo);  

        }
    }

    public void Login()
    {
        if (Application.platform == RuntimePlatform.Android)
            mJavaClass.CallStatic("login");
    }
}
