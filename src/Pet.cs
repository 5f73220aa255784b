/*
 * A pet companion, derived from Biont, that follows the player. Awake publishes it through the
 * static self field and hides its body parts. Each frame it eases toward a point near the player's
 * body center, mirrored to match the player's facing. In Fly mode it also fires timed bullet
 * bursts from the object pool. SetSkill pauses game time, plays an animation that ignores the
 * pause, then restores time and activates the skill object.
 */
using UnityEngine;

public class Pet : Biont {
    [System.Serializable] //让被动技能类显示在面板上面
    public class PassiveSkill
    {
        public Type type;
        public float baseNum;
        public float addNumWithLevel;

        public enum Type
        {
            HurtMultiple, 
            RecoverHp, 
            CoinAttach,
            CritDamageMultiple,
            Revive
        }
    }

    public static Pet self;

    public int id; 
    public Skill skill; 
    Animator animator;
    public Buff[] buffs; 

    public FlyMode _flyMode;

    public PassiveSkill passiveSkill; 
    /// <summary>
    /// The passive skill settings are serialized so they can be edited in the Inspector.
    /// </summary>
    float curPassiveSkillCdTime; 
    public AudioClip skillEffectAC; 

    public float flyAttackCd; 
    float curFlyAttackCd; 
    int FlyAttackNum; 
    public Transform[] bodyTFs; 

    Vector3 targetV3; 
    public Transform bodyEffect; 

	void Awake () {
        self = this;
        myTF = transform;
        animator = GetComponentInChildren<Animator>();
        // Every body transform is hidden here; SetShowBody(true) is needed to show them again.
        SetShowBody(false);
	}

    void Start()
    {
        // Places the pet beside the player once at start, before the per-frame following takes
        // over.
        myTF.position = Player.self.myTF.position + new Vector3(1, 0.5f, -1);
    }

	void Update () {
        SetFollowPlayer();
        if (Data.self.curGameMode == GameMode.Fly)
        {
            setFlySkill();
        }
	}

    /// <summary>
    /// 设置跟随玩家
    /// </summary>
    public void SetFollowPlayer()
    {
        if (Player.self.isLookRight)
        {
            // Facing right puts the target 1 unit toward the camera side (z -1) with zero
            // rotation; facing left flips the z offset to +1 and turns the pet 180 degrees around
            // the y axis.
            targetV3 = Player.self.bodyCenterV3 + new Vector3(1, 1.5f, -1);
            myTF.eulerAngles = Vector3.zero;
        }
        else
        {
            targetV3 = Player.self.bodyCenterV3 + new Vector3(1, 1.5f, 1);
            myTF.eulerAngles = new Vector3(0, 180, 0);
        }
        // Moves a fraction deltaTime × 15 of the remaining gap each frame: at 60 fps that is 0.25.
        // Vector3.Lerp clamps the fraction at 1, so a long frame snaps the pet onto the target.
        myTF.position = Vector3.Lerp(myTF.position, targetV3, Tool.deltaTime * 15);
    }

    /// <summary>
    /// 设置技能
    /// </summary>
    public void SetSkill()
    {
        TimeScale.SetPause(true);
        UiMgr.Self.gamePanel.SetStopBtn(false);
        bodyEffect.gameObject.SetActive(true);
        // Unscaled time lets the animation keep playing while the pause above holds game time.
        animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        animator.SetTrigger("0");  //一个动画，都是伸缩，上下运动
        // This callback, scheduled with 1.5f, undoes each change made above and then enables the
        // skill object.
        Tool.SetCoroutine(this, delegate
        {
            TimeScale.SetPause(false);
            UiMgr.Self.gamePanel.SetStopBtn(true);
            bodyEffect.gameObject.SetActive(false);
            animator.updateMode = AnimatorUpdateMode.Normal;
            skill.gameObject.SetActive(true);
        }, 1.5f, true);
    }

    [System.Serializable]
    public class FlyMode
    {
        public float continueTm; //连续发射子弹间隔时间
        public int continueNum; //连续发射子弹数目
        public Vector3[] creatPoints; //创建子弹的位置
        public GameObject bulletObj;
    }
    bool isCreatNewFlyBullet;  //是否连续发射子弹
    int creatFlyBulletNum;  //发射子弹的个数
    float ContinueCreatFlyBulletTm; //连续发射子弹的间隔

    /// <summary>
    /// 设置飞行技能
    /// </summary>
    public void setFlySkill()
    {

        // The cooldown keeps counting down during a burst, but it is reset once the burst ends.
        curFlyAttackCd -= Tool.deltaTime;   //攻击间隔时间
        if (curFlyAttackCd <= 0 && !isCreatNewFlyBullet)
        {
            isCreatNewFlyBullet = true;
            creatFlyBulletNum = 0;
            // The burst's start time counts as the last shot. Example: with continueNum 3 and
            // continueTm 0.2, bullets fire at about 0.2, 0.4 and 0.6 seconds into the burst.
            ContinueCreatFlyBulletTm = Tool.time;
        }
        if (isCreatNewFlyBullet)
        {
            // creatPoints is indexed by the bullet count, so it needs at least continueNum
            // entries.
            if (creatFlyBulletNum < _flyMode.continueNum)
            {
                if (Tool.time >= ContinueCreatFlyBulletTm + _flyMode.continueTm)
                {
                    // Each bullet spawns at the player's body center, plus one unit along the
                    // pet's facing, plus that bullet's offset.
                    Data.self.objectPool.SetSpawn(_flyMode.bulletObj, Player.self.bodyCenterV3 + myTF.forward + _flyMode.creatPoints[creatFlyBulletNum], Quaternion.identity);
                    creatFlyBulletNum++;
                    ContinueCreatFlyBulletTm = Tool.time;
                }
            }
            else
            {
                // The cooldown restarts only in the frame after the last bullet, so the next burst
                // starts flyAttackCd seconds after that frame.
                curFlyAttackCd = flyAttackCd;
                isCreatNewFlyBullet = false;
            }
        }
    }

    public void SetShowBody(bool isShow)
    {
        for (int i = 0; i < bodyTFs.Length; i++)
        {
            bodyTFs[i].gameObject.SetActive(isShow);
        }
    }
}
