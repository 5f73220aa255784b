/*
 * A Skill that drives the owning Biont through three timed sequences while spawning pooled objects
 * around it, either immediately or after a delay. The sequences are moves by DOTween on its local
 * position, instant local rotations, and screen darkening through CameraMgr. They run side by side
 * from each enable, and each has its own countdown, index and done flag, all reset in OnEnable.
 * Update advances every sequence and the delayed spawns, then SetCheckSkilled deactivates the
 * object once FireTime has elapsed and all three sequences are done.
 */
using UnityEngine;
using DG.Tweening;

public class SpawnSkill : Skill
{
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
    }
    [System.Serializable]
    public class Move
    {
        public Vector3 addLocalV3;
        public float duration;
        public bool isLoopYoyo;

        public float nextInterval;//上一个动作完成后经过xx秒后开始此动作
    }
    [System.Serializable]
    public class Rotate
    {
        public Vector3 localRotateV3;
        public bool isToInitRotate;

        public float nextInterval;//上一个动作完成后经过xx秒后开始此动作
    }
    [System.Serializable]
    public class BlackCamera
    {
        public bool isShow;

        public float nextInterval;//上一个动作完成后经过xx秒后开始此动作
    }


    private Transform thisTF;//自身到变换
    private Rigidbody playerRigidbody;//玩家到刚体
    public Spawn[] spawns;//一开始burst的机关
    public Move[] moves;//移动
    private Tweener moveTweener;//移动的tween
    private Vector3 lastConfirmLocalV3;//上一个移动结果
    private int curMoveI;//当前的移动索引
    private float curMoveInterval;//当前移动动作需要在上一个动作完成后多长时间开始
    private bool isMoved;//所有动作完成
    public Rotate[] rotates;//旋转
    private Vector3 initLocalRotateV3;//初始角度
    private int curRotateI;//当前的旋转索引
    private float curRotateInterval;//当前旋转夹杂需要在上一个动作完成后多长时间开始
    private bool isRotated;//所有动作完成
    public BlackCamera[] blackCameras;//黑屏
    private int curBlackCameraI;//当前黑色槽索引
    private float curBlackCameraInterval;//当前黑屏动作需要在上一个动作完成后多长时间开始
    private bool isBlackCameraed;//所有动作完成

    void Awake()
    {
        thisTF = transform;
        biont = GetComponentInParent<Biont>();
        // The owner may have no Rigidbody, and SetCheckMove then skips the gravity handling.
        playerRigidbody = biont.GetComponent<Rigidbody>();
    }
    void OnEnable()
    {
        curMoveInterval = 0;
        curMoveI = 0;
        curRotateInterval = 0;
        curRotateI = 0;
        curBlackCameraI = 0;
        curBlackCameraInterval = 0;
        isMoved = false;
        isRotated = false;
        isBlackCameraed = false;

        // curFireTime counts down from FireTime for this run, but the skill still outlasts it
        // while any sequence is unfinished.
        curFireTime = FireTime;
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
    void Update()
    {
        SetCheckMove();
        SetCheckRotate();
        SetCheckBlackCamera();

        SetCheckDelaySpawn();
        SetCheckSkilled();

    }

    /// <summary>
    /// Each sequence works the same way. When the countdown reaches zero, the next item runs and
    /// its nextInterval becomes the wait before the item after it, and one more expiry after the
    /// last item sets the done flag. For example, two moves with nextInterval 0.3 and 0.5 start on
    /// the first frame and at 0.3 s, and isMoved is set at 0.8 s. An empty array is marked done on
    /// the first frame.
    /// </summary>
    void SetCheckMove()
    {
        if (isMoved) return;
        curMoveInterval -= Tool.deltaTime;
        if (curMoveInterval <= 0)
        {
            if (curMoveI < moves.Length)
            {
                if (playerRigidbody != null)
                {
                    // Gravity is off from the first move until the last move starts. With a single
                    // move, that move is also the last, so gravity is back on at once.
                    if (curMoveI == 0)
                    {
                        playerRigidbody.useGravity = false;
                    }
                    if (curMoveI == moves.Length - 1)
                    {
                        playerRigidbody.useGravity = true;
                    }
                }
                // After a yoyo move the base is not re-read, so the next move is measured from
                // where the yoyo started and not from the owner's mid-loop position. For example,
                // start (0,0,0), then a yoyo +(0,2,0), then +(0,0,1) targets (0,0,1).
                if (curMoveI == 0 || !moves[curMoveI - 1].isLoopYoyo)
                {
                    lastConfirmLocalV3 = biont.myTF.localPosition;
                }
                // Kill(false) stops the previous tween where it is without jumping to its end, so
                // a looping yoyo ends when the next move begins.
                moveTweener.Kill(false);
                moveTweener = biont.myTF.DOLocalMove(lastConfirmLocalV3 + moves[curMoveI].addLocalV3, moves[curMoveI].duration);
                if (moves[curMoveI].isLoopYoyo)
                {
                    moveTweener.SetLoops(-1, LoopType.Yoyo);
                }
                curMoveInterval = moves[curMoveI].nextInterval;
                curMoveI++;
            }
            else
            {
                isMoved = true;
            }
        }
    }
    void SetCheckRotate()
    {
        if (isRotated) return;
        curRotateInterval -= Tool.deltaTime;
        if (curRotateInterval <= 0)
        {
            if (curRotateI < rotates.Length)
            {
                // The owner's local angles are captured on the first rotation, so any later entry
                // with isToInitRotate can restore them. Rotations are set instantly, not tweened.
                if (curRotateI == 0)
                {
                    initLocalRotateV3 = biont.myTF.localEulerAngles;
                }
                if (rotates[curRotateI].isToInitRotate)
                {
                    biont.myTF.localEulerAngles = initLocalRotateV3;
                }
                else
                {
                    biont.myTF.localEulerAngles = rotates[curRotateI].localRotateV3;
                }
                curRotateInterval = rotates[curRotateI].nextInterval;
                curRotateI++;
            }
            else
            {
                isRotated = true;
            }
        }
    }
    void SetCheckBlackCamera()
    {
        if (isBlackCameraed) return;
        curBlackCameraInterval -= Tool.deltaTime;
        if (curBlackCameraInterval <= 0)
        {
            if (curBlackCameraI < blackCameras.Length)
            {
                CameraMgr.self.skillCameraOpen(blackCameras[curBlackCameraI].isShow);
                curBlackCameraInterval = blackCameras[curBlackCameraI].nextInterval;
                curBlackCameraI++;
            }
            else
            {
                isBlackCameraed = true;
            }
        }
    }
    /// <summary>
    /// A delayed spawn fires once, on the frame its timer crosses zero. Entries that already
    /// spawned keep a timer at or below zero and are skipped.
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
    void SetCheckSkilled()
    {
        curFireTime -= Tool.deltaTime;
        if (curFireTime <= 0
            && isMoved
            && isRotated
            && isBlackCameraed)
        {
            // A yoyo move loops forever, so it stops with the skill.
            if (moves.Length > 0 && moves[moves.Length - 1].isLoopYoyo)
            {
                moveTweener.Kill(false);
            }
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The ground snap casts down from the owner up to 100 units against Data.self.sceneLayerMask
    /// and keeps the owner's position on a miss. The offset is scaled by this object's lossy x
    /// scale, so (0,0,2) at scale 2 lands 4 units along the owner's forward.
    /// </summary>
    void SetSpawn(Spawn[] spawns, int index)
    {
        Vector3 point = biont.myTF.position;
        RaycastHit hit;
        if (spawns[index].isOnGround)
            if (Physics.Raycast(biont.myTF.position, -Vector3.up, out hit, 100, (int)Data.self.sceneLayerMask))
            {
                point = hit.point;
            }

        point += biont.myTF.TransformDirection(spawns[index].addPointLocalV3 * thisTF.lossyScale.x);//local方向转为世界坐标的方向的偏移
        for (int j = 0; j < spawns[index].Objs.Length; j++)
        {
            Data.self.objectPool.SetSpawn(spawns[index].Objs[j], point, spawns[index].isChangeRotate ? Quaternion.Euler(biont.myTF.eulerAngles) : Quaternion.identity);
        }
    }
}
