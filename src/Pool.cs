/*
 * Object pool keyed by prefab. SetSpawn reuses a hidden copy or instantiates and tags a new one
 * with the pool's transform. SetRecycleOrDestroy hides and reparents tagged objects and destroys
 * others, so hiding a copy returns it to the pool. SetHideAll and GetActiveCount walk the same
 * per-prefab lists.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池：按预制体缓存复制体，隐藏即回收
/// </summary>
public class Pool : MonoBehaviour
{
    /// <summary>
    /// Each prefab maps to every copy spawned from it, both active and hidden.
    /// </summary>
    private Dictionary<GameObject, List<GameObject>> objs = new Dictionary<GameObject, List<GameObject>>();

    public GameObject SetSpawn(GameObject prefab, Vector3 position)
    {
        return SetSpawn(prefab, position, Quaternion.identity);
    }

    /// <summary>
    /// 生成：有隐藏的复制体就复用，没有再实例化。parentTF 为空时放在池下，isActive 为 false 时生成后保持隐藏
    /// </summary>
    public GameObject SetSpawn(GameObject prefab, Vector3 position, Quaternion rotation, Transform parentTF = null, bool isActive = true)
    {
        List<GameObject> list;
        if (!objs.TryGetValue(prefab, out list))
        {
            list = new List<GameObject>();
            objs.Add(prefab, list);
        }
        // 随父物体一起销毁的复制体移出池
        list.RemoveAll(o => !o);
        // Any inactive copy is treated as free, so a spawned object must stay active while in use.
        GameObject go = list.Find(o => !o.activeSelf);
        if (go == null)
        {
            go = Instantiate(prefab, position, rotation) as GameObject;
            // The tag records where to reparent on recycle; objects without it are destroyed
            // instead of pooled.
            go.AddComponent<PoolSpawnSign>().spawnParentTF = transform;
            list.Add(go);
        }
        go.transform.SetParent(parentTF != null ? parentTF : transform);
        go.transform.position = position;
        go.transform.rotation = rotation;
        // With isActive false the object stays hidden and Find can hand it out again on the next
        // spawn.
        go.SetActive(isActive);
        return go;
    }

    /// <summary>
    /// 池内生成的隐藏回池，其余销毁
    /// </summary>
    public static void SetRecycleOrDestroy(GameObject go)
    {
        PoolSpawnSign sign = go.GetComponent<PoolSpawnSign>();
        if (sign)
        {
            go.transform.SetParent(sign.spawnParentTF);
            go.SetActive(false);
        }
        else
        {
            Destroy(go);
        }
    }

    public void SetHideAll()
    {
        foreach (List<GameObject> list in objs.Values)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Skips destroyed and already hidden entries; the rest carry the tag from
                // SetSpawn, so they are hidden rather than destroyed.
                if (list[i] && list[i].activeSelf)
                {
                    SetRecycleOrDestroy(list[i]);
                }
            }
        }
    }

    /// <summary>
    /// 该预制体当前显示的复制体数量
    /// </summary>
    public int GetActiveCount(GameObject prefab)
    {
        List<GameObject> list;
        if (!objs.TryGetValue(prefab, out list))
        {
            return 0;
        }
        // Counts only live, active copies; a prefab never spawned here gives 0.
        return list.FindAll(o => o && o.activeSelf).Count;
    }
}
