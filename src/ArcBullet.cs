/*
 * Steers a pooled projectile toward the nearest enemy after a start delay. Each time it is
 * enabled, it waits delayTime and then stops the Bullet0 component's own forward motion. From then
 * on it moves itself forward every frame, turning to face its target's body center. Targets come
 * from the shared list of enemies in attack mode. The projectile is recycled once it is far past
 * the camera or its target is deactivated.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class ArcBullet : MonoBehaviour
{
    public float delayTime;
    bool isCanFly;
    bool isCanTrack;
    Transform myTF;
    [FormerlySerializedAs("targetTF")] public Biont targetBiont;
    public float FlySpeed;
    private void Awake()
    {
        myTF = transform;
    }
    private void OnEnable()
    {
        isCanFly = false;
        isCanTrack = false;
        Tool.SetCoroutine(this, () =>
        {
            GetComponent<Bullet0>().SetSpeed();
            isCanFly = true;
        }, delayTime);
    }
    void Update()
    {
        if (Camera.main != null)
        {
            // The projectile is recycled once it is more than 8 units past the camera on z. With
            // the camera at z 10, that happens beyond z 18.
            if (myTF.position.z > (Camera.main.transform.position.z + 8f))
            {
                Pool.SetRecycleOrDestroy(this.gameObject);
                return;
            }
        }
        if (!isCanFly)
        {
            return;
        }
        if (isCanTrack && targetBiont != null)
        {
            Quaternion lookQuat = Quaternion.LookRotation(targetBiont.bodyCenterV3 - myTF.position, Vector3.up);
            myTF.rotation = lookQuat;
            if (!targetBiont.gameObject.activeSelf)
            {
                Pool.SetRecycleOrDestroy(this.gameObject);
            }
        }
        else
        {
            targetBiont = getMinDistanceEnemy();
        }
        myTF.Translate(Vector3.forward * Tool.deltaTime * FlySpeed);
    }

    /// <summary>
    /// Scans the list for the closest enemy and returns null when the list is empty. It still sets
    /// isCanTrack, so Update searches again next frame until an enemy is found.
    /// </summary>
    Biont getMinDistanceEnemy()
    {
        float minDistance = int.MaxValue;
        Biont tf = null;
        for (int i = 0; i < Data.self.curAttackModeEnemyBionts.Count; i++)
        {
            Biont obj = Data.self.curAttackModeEnemyBionts[i];
            float distance = Vector3.Distance(myTF.position, obj.myTF.position);
            if (distance < minDistance)
            {
                minDistance = distance;
                tf = obj;
            }
        }
        isCanTrack = true;
        return tf;
    }
}
