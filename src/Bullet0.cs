/*
 * Drives a projectile or hit area that moves forward, deals damage through its trigger collider
 * and reacts to scene geometry. Every activation, including reuse from the pool, runs SetInit.
 * SetInit plays the spawn sound, computes damage, schedules when the collider opens, sets the
 * auto-destroy deadline and restores speed. Contacts are handled on enter in Once and Collider
 * modes and on stay in Loop mode. Both paths feed SetTriggerOperate, which damages objects on the
 * target layer and recycles or halts the projectile.
 */
using UnityEngine;
using KV;

[RequireComponent(typeof(BoxCollider))]
public class Bullet0 : Bullet
{
    BoxCollider myBoxCollider;

    public bool isAutoDestroy;
    [VisibilityWithBool("isAutoDestroy", true)]
    public float autoDestroyDelayTime;
    float curAutoDestroyDelayTime;

    public bool isCameraShake;
    public AudioClip bornAC;
    public AudioClip hitBiontAC;
    public GameObject hitBiontEffectObj;


    public bool isAttackOneHp;
    [VisibilityWithBool("isAttackOneHp",false)]
    public float weaponAttackMultiple=1;
    [VisibilityWithBool("isAttackOneHp", false)]
    public int attackBase;
    [VisibilityWithBool("isAttackOneHp", false)]
    public int attackAddWithLevel;
    int attack;

    public DeBuff debuff;
    public bool isAllAttack;
    public bool isPenetrateTarget;
    public enum SceneAffectMode { Null, Destroy, Stay }
    public SceneAffectMode sceneAffectMode;

    public enum AttackMode { Once,Loop,Collider }
    public AttackMode attackMode;
    [VisibilityWithEnumAttribute("attackMode", true, (int)AttackMode.Loop)]
    /// ///////仅在Loop下使用
    public float attackCd;
    public float triggerDelayTime;
    [VisibilityWithEnumAttribute("attackMode", false,(int)AttackMode.Once)]
    public bool isAutoStopTrigger;

    [VisibilityWithBoolAndEnumAttribute("isAutoStopTrigger", true, "attackMode", false, (int)AttackMode.Once)]
    public float autoStopTriggerTime;
    float curAttackCdTime;
    bool curIsPauseAttack;


    public float speed;
    float curSpeed;
    public enum ForceType { RelativeWorld, RelativeSelf, RandomZ }
    public ForceType forceType;
    public Vector3 forceV3;

    public GameObject destroyEffectObj;
    /// <summary>
    /// Trigger messages need a Rigidbody on one side, so one is added if missing. Gravity is turned
    /// off so the projectile does not fall.
    /// </summary>
    private void Reset()
    {
        GetComponent<BoxCollider>().isTrigger = true;
        if(GetComponent<Rigidbody>()==null)
        {
            gameObject.AddComponent<Rigidbody>();
        }    
        GetComponent<Rigidbody>().useGravity = false;
    }
    void Awake()
    {
        thisTF = transform;
        myBoxCollider = GetComponent<BoxCollider>();
        // The target layer is fixed here, so changing selfType after Awake does not change what
        // this bullet can hit.
        SetCheckTargetLayerMask();
    }
    /// <summary>
    /// Start runs once, after the first OnEnable. OnEnable skips that first activation so SetInit
    /// is not run twice, and re-initializes every later reuse from the pool.
    /// </summary>
    bool isStarted;
    private void OnEnable()
    {
        if (isStarted)
        {
            SetInit();
        }
    }
    void Start()
    {
        isStarted = true;
        SetInit();
    }
    void SetInit()
    {
        if (bornAC != null)
        {
            Data.self.SetPlayEffectAC(bornAC);
        }
        // Damage precedence is isAttackOneHp, then isAllAttack, then the shooter side. Player
        // example: base 10, add 2 at level 5, and weapon attack 20 with multiple 1.5 give 10 + 10
        // + 30 = 50. Being strong raises it to 75, and the new skin then gives (int)82.5 = 82.
        if (isAttackOneHp)
        {
            attack = 1;
        }
        else if (isAllAttack)
        {
            attack = attackBase;
        }
        else if (selfType == SelfType.Player)
        {
            attack = attackBase + attackAddWithLevel * Data.self._savePlayers[Data.self.curPlayerI].level + (int)(Player.self.curWeaponAttack* weaponAttackMultiple);
            if (Player.self.isBeStrong)
            {
                attack = (int)(attack * 1.5f);
            }
            if (Player.self.isNewSkin)
            {
                attack = (int)(attack * 1.1f);
            }
        }
        else if (selfType == SelfType.Enemy)
        {
            attack = attackBase + attackAddWithLevel * Data.self.curEnemyLevelI;
        }
        else if(selfType == SelfType.Pet)
        {
            attack = attackBase + attackAddWithLevel * Data.self.savePetLevels[Data.self.curPetI];
        }
        // In Once mode the collider is enabled and then disabled again by a Tool.SetCoroutine call
        // with no delay given. Only entries reported while it is open can hit. A positive
        // triggerDelayTime postpones that opening.
        if (triggerDelayTime > 0)
        {
            myBoxCollider.enabled = false;
            Tool.SetCoroutine(this, () =>
            {
                myBoxCollider.enabled = true;
                if (attackMode == AttackMode.Once)
                {
                    Tool.SetCoroutine(this, () =>
                    {
                        myBoxCollider.enabled = false;
                    });
                }
            }, triggerDelayTime);
        }
        else
        {
            myBoxCollider.enabled = true;
            if (attackMode == AttackMode.Once)
            {
                Tool.SetCoroutine(this, () =>
                {
                    myBoxCollider.enabled = false;
                });
            }
        }
        // This delay is counted from activation, not from when the collider opens, so it runs
        // alongside triggerDelayTime.
        if (isAutoStopTrigger)
        {
            Tool.SetCoroutine(this, () =>
            {
                myBoxCollider.enabled = false;
            }, autoStopTriggerTime);
        }
        // This is an absolute deadline. Activated at time 12 with a delay of 3, the bullet is
        // recycled on the first frame at or after 15.
        curAutoDestroyDelayTime = autoDestroyDelayTime + Tool.time;
        // curAttackCdTime is not reset, so a reused bullet whose old deadline has passed opens its
        // first window on the next physics step.
        if (attackMode == AttackMode.Loop)
        {
            // Loop mode starts paused, and FixedUpdate opens the first damage window.
            curIsPauseAttack = true;
        }
        else
        {
            curIsPauseAttack = false;
        }
        curSpeed = speed;
    }
    void Update()
    {
        if (curSpeed != 0)
        {
            thisTF.Translate(Vector3.forward * curSpeed * Tool.deltaTime);
        }
        if (isAutoDestroy)
        {
            if (curAutoDestroyDelayTime <= Tool.time)
            {
                if (destroyEffectObj != null)
                {
                    Data.self.objectPool.SetSpawn(destroyEffectObj, thisTF.position, Quaternion.identity);
                }
                Pool.SetRecycleOrDestroy(gameObject);
            }
        }
    }
    void FixedUpdate()
    {
        if (attackMode == AttackMode.Loop)
        {
            // Opens a window of one physics step every attackCd seconds, however many steps a
            // frame holds. Every other step stays paused, so OnTriggerStay hits each overlapping
            // target once per period.
            if (curAttackCdTime <= Tool.time)
            {
                curAttackCdTime = attackCd + Tool.time;
                curIsPauseAttack = false;
            }
            else
            {
                curIsPauseAttack = true;
            }
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (attackMode != AttackMode.Loop || curIsPauseAttack)
        {
            return;
        }
        SetTriggerOperate(other.gameObject);
    }
    private void OnTriggerEnter(Collider other)
    {
        // Loop mode ignores entry, so a target is hit only by the periodic stay check and not also
        // at the moment it enters.
        if (attackMode == AttackMode.Loop)
        {
            return;
        }
        SetTriggerOperate(other.gameObject);
    }
    private void SetTriggerOperate(GameObject other)
    {
        // Objects on the target layer are expected to carry a Biont. Damage goes through
        // Tool.GetAddRandom, together with the force from GetForceV3 and the debuff.
        if(other.layer== attackTargetLayer)
        {
            other.GetComponent<Biont>().SetReceiveAttack(Tool.GetAddRandom(attack), GetForceV3(), false, hurtEffectType.Normal, debuff);
            if (hitBiontAC != null)
            {
                Data.self.SetPlayEffectAC(hitBiontAC);
            }
            if(hitBiontEffectObj!=null)
            {
                Data.self.objectPool.SetSpawn(hitBiontEffectObj, other.transform.position, Quaternion.identity);
            }
            // A non-penetrating projectile is recycled on its first hit. A penetrating one keeps
            // going and can hit more targets.
            if (!isPenetrateTarget)
            {
                if (destroyEffectObj != null)
                {
                    Data.self.objectPool.SetSpawn(destroyEffectObj, thisTF.position, Quaternion.identity);
                }
                Pool.SetRecycleOrDestroy(this.gameObject);
            }
            if (isCameraShake)
            {
                CameraMgr.self.shakeScreen();
            }
        }
        else if(other.layer == Data.self.sceneLayer)
        {
            // With Null mode, scene hits are ignored entirely, including the camera shake. Stay
            // only zeroes curSpeed and leaves the collider active.
            if (sceneAffectMode != SceneAffectMode.Null)
            {
                if (sceneAffectMode == SceneAffectMode.Destroy)
                {
                    if (destroyEffectObj != null)
                    {
                        Data.self.objectPool.SetSpawn(destroyEffectObj, thisTF.position, Quaternion.identity);
                    }
                    Pool.SetRecycleOrDestroy(this.gameObject);
                }
                else if (sceneAffectMode == SceneAffectMode.Stay)
                {
                    curSpeed = 0;
                }
                if (isCameraShake)
                {
                    CameraMgr.self.shakeScreen();
                }
            }
        }
    }
    /// <summary>
    /// RelativeSelf rotates forceV3 by the bullet's orientation. RandomZ keeps x and y and draws z
    /// between -z and z, so (0, 2, 5) yields any z in -5..5.
    /// </summary>
    Vector3 GetForceV3()
    {
        switch (forceType)
        {
            case ForceType.RelativeSelf:        
                    return thisTF.TransformDirection(forceV3);
            case ForceType.RandomZ:
                    return new Vector3(forceV3.x,forceV3.y,Random.Range(-forceV3.z,forceV3.z));
            default:
                    return forceV3;
        }
    }
    /// <summary>
    /// This only stops the motion from this script's Update. ArcBullet calls it once its delay ends
    /// and then moves the object itself. SetInit restores curSpeed on the next activation.
    /// </summary>
    public void SetSpeed()
    {
        curSpeed = 0;
    }
}
