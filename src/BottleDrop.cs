/*
 * Flings an object outward with a trail: BottleExplode tweens it along Z and up in Y over half a
 * second. It then maps its world position to a point under the UI camera, asks the game panel to
 * show bottle UI there and deactivates itself.
 */
using UnityEngine;
using DG.Tweening;

public class BottleDrop : MonoBehaviour
{
    private Transform ThisTF;
    public AudioClip coinAC;

    //爆炸效果
    public float ExplodeRadiusMin;
    public float ExplodeRadiusMax;
    public float ExplodeHighMin;
    public float ExplodeHighMax;

    private void Awake()
    {
        ThisTF = transform;
    }

    void OnEnable()
    {
        ThisTF.GetComponent<TrailRenderer>().enabled = false;
    }

    public void BottleExplode()
    {
        ThisTF.GetComponent<TrailRenderer>().enabled = true;
        // Integer roll from 0 to 99; 50 or more sends it toward +Z, otherwise toward -Z, each by a
        // distance between ExplodeRadiusMin and ExplodeRadiusMax.
        float  tmpRoadNum= Random.Range(0, 100);
        float tmpMoveZTarget;
        if (tmpRoadNum >= 50)
        {
            tmpMoveZTarget = Random.Range(ThisTF.position.z + ExplodeRadiusMin, ThisTF.position.z + ExplodeRadiusMax);
        }
       else
        {
           
            tmpMoveZTarget = Random.Range(ThisTF.position.z - ExplodeRadiusMin, ThisTF.position.z - ExplodeRadiusMax);
        }
        ThisTF.DOMoveZ(tmpMoveZTarget, 0.5f);
        // Only the Y tween's completion triggers the UI step; both tweens last 0.5 seconds.
        ThisTF.DOMoveY(ThisTF.position.y + Random.Range(ExplodeHighMin, ExplodeHighMax), 0.5f).OnComplete(delegate
        {
            if (Camera.main == null)
                return;
            Vector3 tmpV3 = Camera.main.WorldToScreenPoint(ThisTF.position); // 转换为屏幕坐标
            tmpV3 = UiMgr.Self.UICamera.ScreenToWorldPoint(tmpV3);
            tmpV3.z = 1;


            UiMgr.Self.gamePanel.ShowBottleUI(tmpV3);


            gameObject.SetActive(false);
        });
    }
}
