/*
 * Remembers the object's scale from Awake and restores it whenever the object is disabled;
 * spawnParentTF is only stored.
 */
using UnityEngine;

/// <summary>
/// 区分是否是从池内生成的标记
/// </summary>
public class PoolSpawnSign : MonoBehaviour
{
    public Transform spawnParentTF;
    Vector3 localScale;
    private void Awake()
    {
        localScale = transform.localScale;
    }
    private void OnDisable()
    {
        transform.localScale = localScale;
    }
}
