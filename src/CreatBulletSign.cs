using DG.Tweening;
using UnityEngine;

/// <summary>
/// Drops a marker on the ground below the bullet while it is active.
/// </summary>
public class CreatBulletSign : MonoBehaviour
{
    public GameObject bulletSignObj;

    private GameObject bulletSign;

    private void OnEnable()
    {
        RaycastHit hit;
        // Casts up to 100 units straight down onto scene layers; with no ground hit no marker is
        // spawned.
        if (Physics.Raycast(transform.position, -Vector3.up, out hit, 100, (int)Data.self.sceneLayerMask))
        {
            bulletSign = Data.self.objectPool.SetSpawn(bulletSignObj, hit.point, Quaternion.identity, null, true);
        }
    }

    private void OnDisable()
    {
        // Only a marker spawned by this enable is recycled; the reference is dropped with it, so a
        // later enable without ground does not recycle a marker another bullet now uses.
        if (bulletSign != null)
        {
            Pool.SetRecycleOrDestroy(bulletSign);
            bulletSign = null;
        }
    }
}
