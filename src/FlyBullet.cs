/*
 * Flies a pooled bullet straight along its own forward axis at curSpeed. When it enters a trigger
 * on the scene layer, it bursts on the ground below. setBulletBoom casts a ray 100 units down onto
 * the scene mask, spawns every bulletBoomObjs entry from Data's object pool at the hit point, and
 * returns the bullet to the pool.
 */
using DG.Tweening;
using UnityEngine;

public class FlyBullet : MonoBehaviour
{
    public GameObject[] bulletBoomObjs;

    [System.NonSerialized]
    public Vector3 ForceV3;
    Rigidbody myRigidbody;

    float moveY;
    float moveZ;
    float moveTm;

    public float curSpeed;

    private Transform thisTF;
    private float initY;
    private float initZ;

    #region 初始化

    private void Awake()
    {
        myRigidbody = GetComponent<Rigidbody>();
        thisTF = transform;
    }

    private void Start()
    {
    }

    private void OnEnable()
    {

    }

    #endregion

    void Update()
    {
        if (curSpeed != 0)
        {
            // Translate works in the bullet's local space, so the bullet follows its own rotation;
            // a curSpeed of 0 leaves it in place.
            thisTF.Translate(Vector3.forward * curSpeed * Tool.deltaTime);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.sceneLayer)
        {
            setBulletBoom();
        }
    }

    private void setMove()
    {
        transform.DOMoveY(initY + moveY, moveTm * 0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            transform.DOMoveY(getMoveY(), moveTm * 0.5f).SetEase(Ease.InQuad);
        });
        transform.DOMoveZ(getMoveZ(), moveTm).OnComplete(() =>
        {
            setBulletBoom();
        });
    }

    private float getMoveZ()
    {
        return transform.eulerAngles.y != 0 ? initZ - moveZ : initZ + moveZ;
    }

    private float getMoveY()
    {
        float y = 0;
        RaycastHit hit;
        if (Physics.Raycast(transform.position, -Vector3.up, out hit, 100, (int)Data.self.sceneLayerMask))
        {
            y = hit.point.y;
        }
        return y - 0.4f;
    }

    private void setBulletBoom()
    {
        RaycastHit hit;
        // With no scene ground within 100 units below, nothing spawns and the bullet is not
        // recycled, so it keeps flying.
        if (Physics.Raycast(thisTF.position, -Vector3.up, out hit, 100, (int)Data.self.sceneLayerMask))
        {
            for (int i = 0; i < bulletBoomObjs.Length; i++)
            {
                Data.self.objectPool.SetSpawn(bulletBoomObjs[i], hit.point, Quaternion.identity, null, true);
            }
            Pool.SetRecycleOrDestroy(gameObject);
        }
    }
}
