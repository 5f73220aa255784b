/*
 * Moves a bullet forward at FlySpeed each frame and steers it at the nearest enemy in
 * Data.self.curAttackModeEnemyBionts. It searches until a target is found, then turns each frame
 * to face the target's bodyCenterV3. It is recycled through Pool when it is 8 units past the main
 * camera in z or when its target goes inactive.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class TrackBullet : MonoBehaviour
{

    private Transform myTF;
    [FormerlySerializedAs("targetTF")] public Biont targetBiont;
    bool isCanTrack;
    float distance;
    public float FlySpeed;

    void Awake()
    {
        myTF = transform;
    }

    // Use this for initialization
    void OnEnable()
    {
        isCanTrack = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (myTF.position.z > Camera.main.transform.position.z + 8)//超出
        {
            //子弹隐藏
            Pool.SetRecycleOrDestroy(gameObject);
            return;
        }
        if (isCanTrack && targetBiont != null)
        {
            distance = Vector3.Distance(myTF.position, targetBiont.myTF.position);
            myTF.rotation = Quaternion.LookRotation(targetBiont.bodyCenterV3 - myTF.position, Vector3.up);
            if (!targetBiont.gameObject.activeSelf)
            {
                Pool.SetRecycleOrDestroy(gameObject);
            }
        }
        else
        {
            // isCanTrack is set even when no enemy is found, and the null target then sends the
            // next frame back here to search again.
            targetBiont = getMinDistanceEnemy();
        }
        myTF.Translate(Vector3.forward * Tool.deltaTime * FlySpeed);
    }

    Biont getMinDistanceEnemy()
    {
        // Starting from int.MaxValue means the first enemy always becomes the candidate, and ties
        // keep the earlier one in the list.
        float minDistance = int.MaxValue;
        Biont minDistanceShootBiont = null;
        for (int i = 0; i < Data.self.curAttackModeEnemyBionts.Count; i++)
        {
            Biont biont_ = Data.self.curAttackModeEnemyBionts[i];
            float curDistance = Vector3.Distance(myTF.position, biont_.myTF.position);
            if (curDistance < minDistance)
            {
                minDistance = curDistance;
                minDistanceShootBiont = biont_;
            }
        }
        isCanTrack = true;
        return minDistanceShootBiont;

    }


}
