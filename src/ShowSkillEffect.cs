/*
 * Spawns pooled objects for a skill effect when this object is enabled, placing them at the owning
 * Biont or at a target point. Entries with a positive delayTime are counted down in Update and
 * spawn when their timer runs out, and the rest spawn in OnEnable. Each spawned object that has a
 * BulletMove is handed the owning Biont.
 */
using UnityEngine;

public class ShowSkillEffect : MonoBehaviour
{

    public enum CreatPoint { Self, Target, }
    [System.Serializable]
    public class Spawn
    {
        public GameObject[] Objs;

        public float delayTime;
        [System.NonSerialized]
        public float curDelayTime;

        public bool isOnGround;
        public Vector3 addPointLocalV3;//在场景上的偏移坐标
        public bool isChangeRotate;

        public CreatPoint startPoint;//生成机关的位置
    }



    private Transform thisTF;
    public Spawn[] spawns;


    protected Biont biont;//放技能的主人是谁

    // Use this for initialization
    void Start()
    {

    }

    void Awake()
    {
        thisTF = transform;
        biont = GetComponentInParent<Biont>();
    }

    void OnEnable()
    {
        // Entries with a delayTime of zero or less spawn right away. The others arm curDelayTime,
        // which is reset on every enable.
        for (int i = 0; i < spawns.Length; i++)
        {
            if (spawns[i].delayTime > 0)
            {
                spawns[i].curDelayTime = spawns[i].delayTime;
            }
            else
            {
                SetSpawn(spawns, i);
            }
        }
    }

    /// <summary>
    /// Only timers still above zero tick, so each delayed entry spawns once per enable. For
    /// example, a delay of 0.5 with 0.2 steps reads 0.3, then 0.1, then -0.1, and spawns on that
    /// last step.
    /// </summary>
    void SetCheckDelaySpawn()
    {
        for (int i = 0; i < spawns.Length; i++)
        {
            if (spawns[i].curDelayTime > 0)
            {
                spawns[i].curDelayTime -= Tool.deltaTime;
                if (spawns[i].curDelayTime <= 0)
                {
                    SetSpawn(spawns, i);
                }
            }
        }
    }
    private float curFireTime;
    void SetCheckSkilled()
    {
        curFireTime -= Tool.deltaTime;
        if (curFireTime <= 0)
        {
            gameObject.SetActive(false);
        }
    }

    void SetSpawn(Spawn[] spawns, int index)
    {
        Vector3 point;
        if (spawns[index].startPoint == CreatPoint.Self)
        {
            point = biont.myTF.position;
        }
        else
        {
            point = getTargetPosition();
        }
        // The ground snap casts straight down up to 100 units against Data.self.sceneLayerMask and
        // keeps the unsnapped point if nothing is hit.
        RaycastHit hit;
        if (spawns[index].isOnGround)
            if (Physics.Raycast(point, -Vector3.up, out hit, 100, (int)Data.self.sceneLayerMask))
            {
                point = hit.point;
            }

        // The offset is also scaled by this object's lossy x scale, so (0,0,2) at scale 1.5 moves
        // 3 units along the owner's forward.
        point += biont.myTF.TransformDirection(spawns[index].addPointLocalV3 * thisTF.lossyScale.x);//local方向转为世界坐标的方向的偏移
        for (int j = 0; j < spawns[index].Objs.Length; j++)
        {
            GameObject spawnObj = Data.self.objectPool.SetSpawn(spawns[index].Objs[j], point, spawns[index].isChangeRotate ? Quaternion.Euler(biont.myTF.eulerAngles) : Quaternion.identity);

            BulletMove bulletMove = spawnObj.GetComponent<BulletMove>();
            if (bulletMove != null) bulletMove.ownerBiont = this.biont;
        }
    }
    Vector3 getTargetPosition()
    {
        // An owner with a Player component gets the world origin, and any other owner targets the
        // player's position.
        if (biont.GetComponent<Player>() != null)
        {
            //主角
            return Vector3.zero;
        }
        return Player.self.myTF.position;//获取玩家怪
    }


    // Update is called once per frame
    void Update()
    {
        SetCheckDelaySpawn();
    }
}
