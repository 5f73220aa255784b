/*
 * Holds a cached own Transform and a ForceV3 vector for other code to read.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    //仅仅带移动速度的物体生成的坐标点信息
    [System.NonSerialized]
    public Transform ThisTF;
    public Vector3 ForceV3;


    void Awake()
    {
        ThisTF = transform;
    }
}
