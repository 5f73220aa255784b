/*
 * Enables the DoScale halo once the player comes within 10 units. Once the halo has shown, it
 * destroys the object when the player is more than 20 units away and CanDestroy holds. OnEnable
 * resets CanDestroy and, for isAlwaysShow, enables the halo at once; nothing happens while
 * Player.self is absent.
 */
using UnityEngine;

/// <summary>
/// 显示小球的光环的脚本，距离小于10的时候显示
/// </summary>
public class ShowBallLight : MonoBehaviour
{
    private bool isShow;    //光环是否已经显示
    public bool isAlwaysShow;  //光环是否一直显示，脚本移除的状态常驻
    public bool CanDestroy; //光圈是否可以销毁
    public DoScale doScale;     //控制缩放的脚本对象
    private void OnEnable()
    {
        if (isAlwaysShow)
            doScale.enabled = true;
        CanDestroy = true;
    }
    void Update()
    {
        showLight();
    }

    /// <summary>
    /// 本物体和Player的距离小于10时显示光环，已显示且距离大于20时销毁
    /// </summary>
    void showLight()
    {
        if (!Player.self) return;

        if (isShow && Vector3.Distance(transform.position, Player.self.transform.position) > 20f && CanDestroy)
        {
            Destroy(gameObject);
        }

        if (Vector3.Distance(transform.position, Player.self.transform.position) < 10f && !isShow)
        {
            if (!isAlwaysShow)
                doScale.enabled = true;
            isShow = true;
        }
    }
}
