/*
 * Sets the CanvasScaler match at startup against a 960:540 reference aspect. Screens at least that
 * wide match height (1) and narrower ones match width (0); for example, 1080x1920 gives 0.5625,
 * which is below 1.78, so it matches width.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetMatch : MonoBehaviour
{
    void Start()
    {
        float tfd_rate = 960f / 540f;
        float tfd_left = 0;               //bottom
        float _w = 0, _h = 0;

        _w = Screen.width;
        _h = Screen.height;
        float now_rate = _w / _h;

        if (now_rate < tfd_rate)
            tfd_left = tfd_rate / now_rate;

        //在CanvasScale.cs中修改这个脚本挂在的CanvasScale.cs对应相应的值
        CanvasScaler c = transform.GetComponent<CanvasScaler>();
        if (tfd_left == 0)
            c.matchWidthOrHeight = 1;	//以height来
        else
            c.matchWidthOrHeight = 0;	//以width来
    }
}
