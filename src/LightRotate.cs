/*
 * Gives the object a random whole-degree yaw from 0 to 359 at start.
 */
using UnityEngine;

/// <summary>
/// 光照旋转脚本
/// </summary>
public class LightRotate : MonoBehaviour
{
	void Start ()
    {
        float rangeY = Random.Range(0, 360);
        transform.eulerAngles = new Vector3(0, rangeY, 0);
    }
    void Update ()
    {

    }
}
