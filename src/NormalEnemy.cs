/*
 * Drives one melee enemy or boss that walks in onto a lane along x and then fights the player
 * along z, as a state machine mirrored into the Animator's "StateI" integer. Each Update
 * recomputes body centre and wall contact, ticks any debuff, steers the frozen-player special
 * skill, picks a move mode, then lets SetCheckAnimState advance the current state by watching the
 * playing clip's name and normalized time, and finally counts down cooldowns in SetCheckData.
 * Every state change goes through SetChangeState, which drops forbidden transitions before
 * SetAnimParam writes the animator and curStateEnum. Damage enters through SetReceiveAttack, and
 * death runs setDead, the Dead clip, then the StartDead coroutine, which deactivates the object.
 * OnEnable and setDead keep the live-enemy counters and list in Data.self balanced.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using KV;

public class NormalEnemy : Enemy {

	/// <summary>
	/// Each member's integer value is written to the animator's "StateI" parameter, so reordering
	/// members changes which animator state each one selects.
	/// </summary>
	public enum StateEnum
	{
		Move,
		Dead,
		Attack,
		Hurt,
		Skill,
		Up,
		BossCome,
        Run,
	}

	/// <summary>
	/// Right translates along world +z and Left along world -z; Stop leaves the position alone.
	/// </summary>
	public enum MoveMode
	{
		Stop,
		Left,
		Right
	}

	/// <summary>
	/// multiple is this attack's weight in SetSelectAttack; FireWithAima is the fraction of the
	/// attack clip after which the hit lands, and Distance is added to bodyRadius to give the hit
	/// sphere's radius.
	/// </summary>
	[System.Serializable]
	public class AttackClass
	{
		public int multiple;
		public int attackBase;
		public int attackAddWithLevel;
		public float Distance;
		public float selfForceForward;
		public float selfForceUp;
		[System.NonSerialized]
		public int curAttack;
		[Range(0,1f)]
		public float FireWithAima;
		public Vector3 Force;
		public Transform[] KnifeLightTFs;
	}

	/// <summary>
	/// multiple is the weight in SetSelectSkill; for a boss, index 0 gets no weight and fires only
	/// from the proximity check in the Move state.
	/// </summary>
	[System.Serializable]
	public class SkillClass
	{
		public int multiple;
		public Skill skill;
		public AudioClip skillAudio;
	}


    private MoveMode curMoveMode;
	public AttackClass[] NormalAttacks;
    public SkillClass[] mySkills;
	public GameObject[] dropItems;
	public GameObject[] HurtEffectObjs;
	public GameObject TripEffectObj;
	private GameObject hurtEffectObj;
	private GameObject DebuffTFObj;
	private GameObject debuffObj;
	public Transform SpawnParentTF;
	public Transform hurtSkinEffectTF;
    public Transform[] forzenEffectTFs;
    public Transform beStrongBuffTF;
    private Transform targetTF;
	[System.NonSerialized]
	public float bodyRadius;
	/// <summary>
	/// Scales every incoming attack before the Arp bonus is added.
	/// </summary>
	public float HurtMultiple = 1;
	public float WalkSpeed;
    public float AttackCD;
	public float AttackDistance;
    public float SkillCD;
	[Range(0,1f)]
    public float RetreatMultiple;
	public float RetreatDistance;
	/// <summary>
	/// Together with MinSearchTargetDistance this forms a hysteresis band on the z-distance to the
	/// player: chasing starts at or beyond this value and stops only at or below the minimum.
	/// </summary>
	public float MaxSearchTargetDistance;
	public float MinSearchTargetDistance;
	/// <summary>
	/// When the player is this close on z and the enemy is free, SetSelectMove rolls for a retreat.
	/// </summary>
	public float MutexDistance;
	public float SeriousInjuryForceZ;
	public float SeriousInjuryForceY;
	/// <summary>
	/// The random wait between move choices in choiceMoveMode is drawn between these two values.
	/// </summary>
	public float MinMoveSelectCd;
	public float MaxMoveSelectCd;
	/// <summary>
	/// Fraction of a hurt clip after which the landing dust may spawn.
	/// </summary>
	public float HurtEffectWithAnim = 0.6f;
    private float curDebuffTm;
    private float oriWalkSpeed;
	private float ArpReducingValue;
	private float ReducingTm;
	private float ReducingIntervalTm;
    private float curAttackCD;
    private float curSkillCD;
    private float curMoveSelectCd;
    private int curHp;
	public int rateBottle = 5; //爆药率
    private int FireReducingValue;
    /// <summary>
    /// Sums of the attack and skill weights, built in Awake and used as the upper bound of each
    /// weighted roll.
    /// </summary>
    private int totalAttackMultiple;
    private int totalSkillMultiple;
    private int collideGroundNum;
    private int curAttackI;
    private int curSkillI;
    /// <summary>
    /// willHurtI is chosen in SetReceiveAttack from the hit's force; curHurtI takes that value only
    /// when the Hurt state is actually entered, so a blocked transition does not change the clip
    /// being watched.
    /// </summary>
    private int willHurtI;
    private int curHurtI;
    public bool isBoss;

    [KV.VisibilityWithBool("isBoss", true)]
    public bool isSetSkillWithSpecialCondition;
    [KV.VisibilityWithBool("isBoss", true)]
    public AudioClip moveAudio;  //x米内的声音
    [KV.VisibilityWithBool("isBoss", true)]
    public AudioClip BossAudio;
    [KV.VisibilityWithBool("isBoss", true)]
    public AudioClip BossComeAudio;

    public bool isHugeEnemy; //是否是巨大体
    public bool isSpiderEnemy;

    /// <summary>
    /// False while the enemy is still walking in along x toward the player's lane; most AI in the
    /// Move state runs only once this is true.
    /// </summary>
    private bool isBorned;
    private bool isSearforTarget;
    private bool isRetreat;
    private bool isWaitDead;
    private bool isAttackFire;
    private bool isSkillFire;
    private bool isLookRight;
	private bool showTripEffect;
	/// <summary>
	/// True while the enemy is moving into place for the special skill; it blocks normal attacks,
	/// random skills and the close-range retreat.
	/// </summary>
	private bool isInSetSpecialSkill;
    [System.NonSerialized]
    public Rigidbody thisRigidbody;
    private CapsuleCollider thisCapsuleCollider;
    private Animator myAnimator;
    private Vector3 capsuleColliderCenterV3;
    public StateEnum curStateEnum;

    private DebuffEffect[] thisDebuffEffects;

    private Vector3 oriLocalScale;
    private bool isShowCamera;
    /// <summary>
    /// Seconds left on the hit flash; SetChangeMaterial sets it and SetCheckData hides the flash
    /// object when it runs out.
    /// </summary>
    private float curChangeMaterialTime;
    private float moveAudioLength;
    private bool isPlaying;
    private float capsuleColliderHeight;
    /// <summary>
    /// Index 0 is used as the lower z bound and index 1 as the upper one by every door check.
    /// </summary>
    public Transform[] outDoors;

    private bool isGrab;
    [System.NonSerialized]
    public Transform parentTF;
	void Awake()
	{
		myTF = transform;
        oriLocalScale = transform.localScale;
		thisCapsuleCollider = GetComponent<CapsuleCollider>();
		myAnimator = GetComponentInChildren<Animator>();
		// Radius, centre offset and height all use only the x scale.
		bodyRadius = thisCapsuleCollider.radius*myTF.localScale.x;
		thisRigidbody = GetComponent<Rigidbody>();
		capsuleColliderCenterV3 = thisCapsuleCollider.center*myTF.localScale.x;
        capsuleColliderHeight = thisCapsuleCollider.height * myTF.localScale.x;
		for (int i = 0; i < NormalAttacks.Length; i++)
		{
			totalAttackMultiple += NormalAttacks[i].multiple;
		}

		// For a boss, skill 0 is left out of the weight total, matching SetSelectSkill, which also
		// starts from 1 for a boss.
		for (int i = isBoss?1:0; i < mySkills.Length; i++)
		{
			totalSkillMultiple += mySkills[i].multiple;
		}
		// Kept because SetChangeMoveAnimParam sets WalkSpeed to either this value or double it.
		oriWalkSpeed = WalkSpeed;
        parentTF = transform.parent;
	}

	void OnEnable()
	{
        // Runs each time the object is activated, so every state below is reset for a new life.
        targetTF = Player.self.myTF;
        SetChangeState(StateEnum.Move);
		thisRigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		// An enemy placed exactly on the player's x is already on the lane; any other enemy starts
		// in its walk-in phase with the forward animation running.
		if(myTF.position.x == targetTF.position.x)
		{
			isBorned = true;
            myTF.eulerAngles = Vector3.zero;
			isLookRight = true;
            curMoveMode = MoveMode.Stop;
			myAnimator.SetFloat("Forward",0);
		}
		else
		{
			isBorned = false;
            myAnimator.SetFloat("Forward",1);
		}
		if(isBoss)
		{
			// These counters are decremented again in setDead.
			Data.self.curAttackModeBossEnemyNum++;
		}
		else
		{
			Data.self.curAttackModeEnemyNum++;
		}
        isWaitDead = false;
		isDead = false;
        isCollideGround = false;
		for (int i = 0; i < NormalAttacks.Length; i++)
		{
            // Example: attackBase 10, attackAddWithLevel 2 and enemy level 3 give a damage value
            // of 10 + 2*3 = 16.
            NormalAttacks[i].curAttack = NormalAttacks[i].attackBase + NormalAttacks[i].attackAddWithLevel*Data.self.curEnemyLevelI;
		}
        curLevel = Data.self.curEnemyLevelI;
        curHp = _Levels[curLevel].maxHp;
        // Starting the skill cooldown full keeps SetCheckData from casting a skill on the first
        // frames.
        curSkillCD = SkillCD;
        for (int i = 0; i < mySkills.Length; i++)
        {
            for (int j = 0; j < mySkills[i].skill.showEffects.Length;j++ )
            {
                mySkills[i].skill.showEffects[j].targetTF.gameObject.SetActive(false);
            }
        }

        // setDead removes the enemy from this list again.
        Data.self.curAttackModeEnemyBionts.Add(this);
	}

	/// <summary>
	/// A frozen enemy may only enter Dead, and nothing changes at all while the Dead clip is
	/// pending. Hurt and Up cannot be cut short by another hit or a skill, and the boss intro may
	/// only end in Move. Example: in Up, a new Hurt request is dropped, but Move or Attack passes.
	/// </summary>
	void SetChangeState(StateEnum stateEnum)
	{
		if((curDebuffType == DeBuff.Forzen && stateEnum != StateEnum.Dead)
            || isWaitDead)
		{
			return;
		}
		switch (curStateEnum)
		{
		case StateEnum.Hurt:
            if (stateEnum == StateEnum.Skill
                || stateEnum == StateEnum.Hurt)
			{
				return;
			}
			break;
		case StateEnum.Up:
            if (stateEnum == StateEnum.Skill
                || stateEnum == StateEnum.Hurt)
			{
				return;
			}
			break;
		case StateEnum.BossCome:
			if(stateEnum != StateEnum.Move)
			{
				return;
			}
			break;
		default:
			break;
		}
		SetAnimParam(stateEnum);
	}

    /// <summary>
    /// Cached parameter name so each state change does not allocate a new string.
    /// </summary>
    private static string stateI_Str = "StateI";
	/// <summary>
	/// Writes the per-state animator parameters first and the state integer last; curStateEnum
	/// still holds the previous state until the final line.
	/// </summary>
	void SetAnimParam(StateEnum stateEnum)
	{
		switch(stateEnum)
		{
		case StateEnum.BossCome:
			// The boss turns to face +x and the camera follows it, and the Animator uses unscaled
			// time so the intro clip still plays while the game's time scale is stopped.
			myTF.eulerAngles = new Vector3(0,90,0);
			CameraMgr.self.setTarget(transform, true);
			myAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;

			break;
		case StateEnum.Attack:
			// isAttackFire arms exactly one hit for this attack, which SetCheckAnimState consumes
			// at the attack's fire fraction.
			isAttackFire = true;
			curAttackCD = AttackCD;
			SetSelectAttack();
			myAnimator.SetInteger("AttackI", curAttackI);
			break;

		case StateEnum.Hurt:
			curHurtI = willHurtI;
			myAnimator.SetInteger("HurtI",curHurtI);
            if (curStateEnum == StateEnum.Hurt)
            {
                myAnimator.Play("Hurt" + curHurtI.ToString(), 0, 0);
            }
			break;

		case StateEnum.Skill:
			// isSkillFire makes SetCheckAnimState activate the skill object on the first frame the
			// skill clip plays.
			isSkillFire = true;
            curSkillCD = SkillCD;
            myAnimator.SetInteger("SkillI",curSkillI);
            for (int i = 0; i < mySkills[curSkillI].skill.showEffects.Length;i++ )
            {
                mySkills[curSkillI].skill.SetEffectsFollow();
                mySkills[curSkillI].skill.showEffects[i].targetTF.gameObject.SetActive(true);
            }
			if(mySkills[curSkillI].skillAudio != null)
			{
				Data.self.SetPlayEffectAC(mySkills[curSkillI].skillAudio);
			}
			break;

		}
		myAnimator.SetInteger(stateI_Str, (int)stateEnum);
		curStateEnum = stateEnum;
	}

	/// <summary>
	/// Each branch acts only once the animator is really playing the clip for the current state, so
	/// transitions the animator has not finished yet are waited out.
	/// </summary>
	void SetCheckAnimState()
	{
		curAnimatorStateInfo = myAnimator .GetCurrentAnimatorStateInfo(0);
		switch(curStateEnum)
		{
		case StateEnum.Move:
			if(curAnimatorStateInfo.IsName("Move"))
			{
                if (curDebuffType == DeBuff.Forzen)
                {
                    myAnimator.SetFloat("Forward", 0);
                }
                else
                {
                    // Facing and the Forward parameter are refreshed each frame before the enemy
                    // moves.
                    SetRotationToTarget();
                    SetChangeMoveAnimParam();
                    if (isBorned)
                    {
                        if (curMoveMode == MoveMode.Right)
                        {
                            myTF.Translate(Vector3.forward * WalkSpeed * Tool.deltaTime, Space.World);
                        }
                        else if (curMoveMode == MoveMode.Left)
                        {
                            myTF.Translate(-Vector3.forward * WalkSpeed * Tool.deltaTime, Space.World);
                        }

                        if (isBoss)
                        {
                            if (curSkillCD <= 0)
                            {
                                // Example: bodyRadius 0.5 and AttackDistance 2 give a sphere of
                                // radius 1.5; a player inside it and less than 90 degrees off the
                                // enemy's forward triggers the boss's skill 0.
                                Collider[] colliders = Physics.OverlapSphere(bodyCenterV3, bodyRadius + AttackDistance * 0.5f, Data.self.playerLayerMask);
                                for (int i = 0; i < colliders.Length; i++)
                                {
                                    Vector3 hurtPos = colliders[i].transform.position - myTF.position;
                                    if (Vector3.Angle(hurtPos, myTF.forward) < 90)
                                    {
                                        if(!isInSetSpecialSkill)
                                        {
                                            curSkillI = 0;
                                            SetChangeState(StateEnum.Skill);
                                        }
                                    }
                                }
                            }
                            if(curMoveMode != MoveMode.Stop)
                            {
                                playMoveAudio();
                            }
                        }
                        else
                        {
                            // Normal enemies use the same sphere and front test to start a
                            // weighted attack once the attack cooldown is over.
                            if (NormalAttacks.Length > 0 && curAttackCD <= 0)
                            {
                                Collider[] colliders = Physics.OverlapSphere(bodyCenterV3, bodyRadius + AttackDistance * 0.5f, Data.self.playerLayerMask);
                                for (int i = 0; i < colliders.Length; i++)
                                {
                                    Vector3 hurtPos = colliders[i].transform.position - myTF.position;
                                    if (Vector3.Angle(hurtPos, myTF.forward) < 90)
                                    {
                                        if (!isInSetSpecialSkill)
                                        {
                                            SetChangeState(StateEnum.Attack);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The walk-in ends when the enemy is within 0.2 of the player's x and
                        // grounded: x is snapped, the enemy faces +z, and x is frozen so physics
                        // cannot push it off the lane.
                        if (Mathf.Abs(myTF.position.x - targetTF.position.x) <= 0.2f && isCollideGround)
                        {
                            Vector3 v3 = myTF.position;
                            v3.x = targetTF.position.x;
                            myTF.position = v3;
                            myTF.eulerAngles = Vector3.zero;
                            isLookRight = true;
                            curMoveMode = MoveMode.Stop;
                            myAnimator.SetFloat("Forward",0);
                            thisRigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX;
                            isBorned = true;
                        }
                        else
                        {
                            // Local forward points along x toward the lane because
                            // SetRotationToTarget faces the enemy there while not yet on it.
                            myTF.Translate(Vector3.forward*WalkSpeed*Tool.deltaTime);
                        }
                    }
                }
			}
			break;
		case StateEnum.Attack:
			// Example: FireWithAima 0.4 lands the hit 40 percent of the way through the clip. The
			// enemy lunges by its own velocity change, then every player in range and in front
			// takes this attack's damage and force.
			if(isAttackFire&&curAnimatorStateInfo.normalizedTime>= NormalAttacks[curAttackI].FireWithAima&&curAnimatorStateInfo.IsName("Attack"+curAttackI.ToString()))
			{
				isAttackFire = false;
				for (int i = 0; i < NormalAttacks[curAttackI].KnifeLightTFs.Length;i ++ )
				{
					NormalAttacks[curAttackI].KnifeLightTFs[i].gameObject.SetActive(true);
				}
				thisRigidbody.AddForce(myTF.forward*NormalAttacks[curAttackI].selfForceForward,ForceMode.VelocityChange);
				thisRigidbody.AddForce(myTF.up*NormalAttacks[curAttackI].selfForceUp,ForceMode.VelocityChange);
				Collider[] colliders = Physics.OverlapSphere(bodyCenterV3, bodyRadius + NormalAttacks[curAttackI].Distance, Data.self.playerLayerMask);
				for (int i = 0; i < colliders.Length; i++)
				{
					Vector3 hurtPos = colliders[i].transform.position - myTF.position;	
					if(Vector3.Angle(hurtPos, myTF.forward) < 90)
					{
						colliders[i].GetComponent<Player>().SetReceiveAttack(NormalAttacks[curAttackI].curAttack,NormalAttacks[curAttackI].Force);
					}
				}
			}
			else if(curAnimatorStateInfo.normalizedTime>=1&&curAnimatorStateInfo.IsName("Attack"+curAttackI.ToString()))
			{
				setRetreat();
			}
			break;
		// The skill object switches itself off when done; that is the signal to return to Move and
		// hide the show effects.
		case StateEnum.Skill:
			if(curAnimatorStateInfo.IsName("Skill"+curSkillI.ToString()))
            {
                mySkills[curSkillI].skill.SetEffectsFollow();
				if(isSkillFire)
				{
					isSkillFire = false;
					mySkills[curSkillI].skill.gameObject.SetActive(true);
				}
				else if(!mySkills[curSkillI].skill.gameObject.activeSelf)
				{
					if(isSearforTarget)
					{
						isSearforTarget = false;
					}
					SetChangeState(StateEnum.Move);
                    for (int i = 0; i < mySkills[curSkillI].skill.showEffects.Length; i++)
                    {
                        mySkills[curSkillI].skill.showEffects[i].targetTF.gameObject.SetActive(false);
                    }
				}
				if(mySkills[curSkillI].skill.isAutoMove)
				{
					myTF.Translate(Vector3.forward*mySkills[curSkillI].skill.moveSpeed*Tool.deltaTime);
				}
			}
			break;
		case StateEnum.Hurt:
			// The landing dust comes only after launching hits, since only those set
			// showTripEffect.
			if(curAnimatorStateInfo.IsName("Hurt"+curHurtI.ToString()))
			{
                if (curAnimatorStateInfo.normalizedTime > HurtEffectWithAnim && showTripEffect)
                {
                    setTripEffect();
                }
                if (curAnimatorStateInfo.normalizedTime >= 1)
				{
					// Hurt clips 2 and 3 are the launched ones and go through the get-up clip; 0
					// and 1 end with a retreat roll.
					if(curHurtI == 2||curHurtI == 3)
					{
                        SetChangeState(StateEnum.Up);
					}
					else
					{
						setRetreat();
					}
				}
			}
			break;
		case StateEnum.Dead:
            if (isWaitDead)
            {
                // Clearing isWaitDead makes this block run once, and it also reopens
                // SetChangeState.
                if (curAnimatorStateInfo.normalizedTime >= 1&&curAnimatorStateInfo.IsName("Dead"))
                {
                    isWaitDead = false;
                    StartCoroutine(StartDead());
                    SetSpawnCoin();
					SetSpawnBottle();
                }
            }
			break;
		case StateEnum.Up:
			if(curAnimatorStateInfo.normalizedTime >=1&&curAnimatorStateInfo.IsName("Up"))
			{
				setRetreat();
			}
			break;
		case StateEnum.BossCome:
			// With more bosses still to present, the count is lowered and the pause is lifted; the
			// last one returns the camera to the player.
			if(curAnimatorStateInfo.normalizedTime >=1&&curAnimatorStateInfo.IsName("BossCome"))
			{
				if(Data.self.needShowBossNum<=1)
				{
					CameraMgr.self.setTarget(Player.self.myTF,false);
					
				}
				else
				{
					TimeScale.SetPause(false);
					Data.self.needShowBossNum--;
				}


				myAnimator.updateMode = AnimatorUpdateMode.Normal;
				SetChangeState(StateEnum.Move);
				myTF.eulerAngles = Vector3.zero;
				isLookRight = true;
			}
			break;
		}
	}

	/// <summary>
	/// Chooses curMoveMode from the z-distance to the player in a fixed priority: chase, keep
	/// retreating, retreat roll when too close, else a random pick. Example with Max 8 and Min 3:
	/// chasing starts at distance 9 and continues until the distance drops to 3, while between 3
	/// and 8 the previous flag holds.
	/// </summary>
	void SetSelectMove()
	{
        if(!isBorned)
        {
            return;
        }
		if(curDebuffType == DeBuff.Forzen)
		{
			if(curMoveMode != MoveMode.Stop)
			{
				curMoveMode = MoveMode.Stop;
			}
		}
		else
		{
			if(Mathf.Abs(targetTF.position.z - myTF.position.z)>=MaxSearchTargetDistance)
			{
				isSearforTarget = true;
			}
			else if(Mathf.Abs(targetTF.position.z - myTF.position.z)<=MinSearchTargetDistance)
			{
				isSearforTarget = false;
			}
			if(isSearforTarget)
			{
				curMoveMode = targetTF.position.z > myTF.position.z?MoveMode.Right:MoveMode.Left;
			}
			else if(isRetreat)
			{

				// A retreat ends when the enemy is at least RetreatDistance away or backs into a
				// wall.
				if(Mathf.Abs(targetTF.position.z - myTF.position.z) >= RetreatDistance)
				{
					isRetreat = false;
					choiceMoveMode();
				}
				else if(isCollideWall)
				{
					isRetreat = false;
					curMoveMode = MoveMode.Stop;
				}
			}
			else if(Mathf.Abs(targetTF.position.z - myTF.position.z) <= MutexDistance &&!isCollideWall && curStateEnum == StateEnum.Move &&!isInSetSpecialSkill)
			{
				setRetreat();
			}
			else
			{
				choiceMoveMode();
			}
		}
	}


	/// <summary>
	/// Does nothing until the move cooldown has run out; then each of the three modes has a
	/// one-in-three chance, and a new wait is drawn.
	/// </summary>
	void choiceMoveMode()
	{
		if(  curMoveSelectCd <=0)
		{
			int moveI = Random.Range(0,3);
			if(moveI == 0)
			{
				curMoveMode = MoveMode.Stop;
				// Forward is zeroed here because SetChangeMoveAnimParam leaves it unchanged for
				// Stop.
				myAnimator.SetFloat("Forward", 0);
			}
			else if(moveI == 1)
			{
				curMoveMode = MoveMode.Left;
			}
			else
			{
				curMoveMode = MoveMode.Right;
			}
			curMoveSelectCd = Random.Range(MinMoveSelectCd,MaxMoveSelectCd);
		}
	}

	/// <summary>
	/// Weighted pick: the roll is reduced by each weight until one weight exceeds what is left.
	/// Example with weights 1 and 3: a roll of 2 passes index 0 leaving 1, and 3 &gt; 1 picks index
	/// 1. If every weight is zero, curSkillI keeps its previous value.
	/// </summary>
	void SetSelectSkill()
	{
		int totalMultiple = Random.Range(0,totalSkillMultiple);
		for (int i = isBoss?1:0; i < mySkills.Length; i++)
		{
			if(mySkills[i].multiple>totalMultiple)
			{
                curSkillI = i;
				break;
			}
			else
			{
				totalMultiple-=mySkills[i].multiple;
			}
		}
	}

	/// <summary>
	/// Same weighted pick for attacks. Example with weights 2, 1, 1: a roll of 3 leaves 1 after
	/// index 0, fails 1 &gt; 1 at index 1 leaving 0, and picks index 2.
	/// </summary>
	void SetSelectAttack()
	{
		
		int totalMultiple = Random.Range(0,totalAttackMultiple);
		for (int i = 0; i < NormalAttacks.Length; i++)
		{
			if(NormalAttacks[i].multiple>totalMultiple)
			{
				curAttackI = i;
				break;
			}
			else
			{
				totalMultiple-=NormalAttacks[i].multiple;
			}
		}
	}


	/// <summary>
	/// Example with RetreatMultiple 0.3: a roll of 0.5 skips the retreat and zeroes the move
	/// cooldown so a new mode is picked on the next frame, while a roll of 0.1 sends the enemy away
	/// from the player on z.
	/// </summary>
	void setRetreat()
	{
		if(RetreatMultiple <= Random.Range(0f,1f))
		{
			curMoveSelectCd = 0;
			isRetreat = false;
		}
		else
		{
			isRetreat = true;
			float moveZ = targetTF.position.z - myTF.position.z;
			curMoveMode = moveZ<0?MoveMode.Right:MoveMode.Left;
		}
		isSearforTarget = false;
		SetChangeState(StateEnum.Move);
	}



	/// <summary>
	/// Cooldowns only run while the enemy is not dead.
	/// </summary>
	void SetCheckData()
	{
        if (curStateEnum != StateEnum.Dead)
        {
            if (curMoveSelectCd > 0)
            {
                curMoveSelectCd -= Tool.deltaTime;
            }
            if (curAttackCD > 0)
            {
                curAttackCD -= Tool.deltaTime;
            }
            if (mySkills.Length > 0)
            {
                // When the skill cooldown is over, a skill is picked and requested every frame
                // until SetChangeState lets it through, because only SetAnimParam resets
                // curSkillCD.
                if (curSkillCD > 0)
                {
                    curSkillCD -= Tool.deltaTime;
                }
                else if(isBorned)
                {
                    if (!isInSetSpecialSkill)
                    {
                        SetSelectSkill();
                        SetChangeState(StateEnum.Skill);
                    }
                }
            }
        }
		if(!isDead)
		{
            //掉下悬崖
			if(myTF.position.y - Player.self.myTF.position.y <= -10)
			{
				setDead();
			}
			checkMoveAudio();
		}

        // Bosses are not killed by the door bounds; only a grab checks doors for them.
        if (!isBoss)
        {
            checkOutDoor();
        }
        if(curChangeMaterialTime>0)
        {
            curChangeMaterialTime-=Tool.deltaTime;
            if(curChangeMaterialTime<=0)
            {
                hurtSkinEffectTF.gameObject.SetActive(false);
            }
        }
	}

	/// <summary>
	/// While the player is frozen, an enemy with this flag moves to a point 3.5 units from the
	/// player on its own side and fires skill 2 there or on hitting a wall. Example: player at z
	/// 10, enemy at z 4: the goal is 6.5, so it moves Right until within 0.5 of it. The flag is
	/// dropped once the player thaws.
	/// </summary>
	void setSkillWithSpecialCondition()
	{
		if(isSetSkillWithSpecialCondition)
		{	
			if(Player.self.curDebuffType == DeBuff.Forzen)
			{
			
				// Clearing search and retreat keeps those branches of SetSelectMove from steering
				// the enemy during the approach.
				if(!isInSetSpecialSkill && curStateEnum != NormalEnemy.StateEnum.Skill)
				{
					isInSetSpecialSkill = true;
					isSearforTarget = false;
					 isRetreat = false;
					 SetChangeState(StateEnum.Move);
				}
				float v3z;
				if(targetTF.position.z > myTF.position.z)
				{
					v3z = targetTF.position.z - 3.5f;
					if(Mathf.Abs(myTF.position.z - v3z)>0.5)
					{
						if(myTF.position.z < v3z)
						{
							curMoveMode = MoveMode.Right;
						}
						else
						{
							curMoveMode = MoveMode.Left;
						}
					}
					else
					{
						curMoveMode = MoveMode.Stop;
					}
				}
				else
				{
					v3z = targetTF.position.z + 3.5f;
					if(Mathf.Abs(myTF.position.z - v3z)>0.5)
					{
						if(myTF.position.z < v3z)
						{
							curMoveMode = MoveMode.Right;

						}
						else
						{
							curMoveMode = MoveMode.Left;
						}
					}
					else
					{
						curMoveMode = MoveMode.Stop;

					}

				}

				if((Mathf.Abs(myTF.position.z - v3z) <= 0.5 && curStateEnum != NormalEnemy.StateEnum.Dead &&curStateEnum != NormalEnemy.StateEnum.Skill) || (isCollideWall && isInSetSpecialSkill))
				{
					curSkillI = 2;
					SetChangeState(StateEnum.Skill);
					isInSetSpecialSkill = false;
				}
			}
			else if(isInSetSpecialSkill)
			{
				isInSetSpecialSkill = false;
			}
		}
	}

	/// <summary>
	/// Turns only on the lane and only when the player is at least 2 units away and within attack
	/// reach vertically, so an overlapping or much higher or lower player does not make the enemy
	/// flip.
	/// </summary>
	void SetRotationToTarget()
	{
        if (isBorned)
        {
            if (Vector3.Distance(targetTF.position, myTF.position) < 2)
            {
                return;
            }

            Vector3 v3 = targetTF.position - myTF.position;
            if (Mathf.Abs(v3.y) > bodyRadius + AttackDistance * 0.5f)
            {
                return;
            }
			if (v3.z < 0)
            {
                if (isLookRight)
                {
                    myTF.eulerAngles = new Vector3(0, 180, 0);
                    isLookRight = false;
                }  
            }
             else
            {
                if (!isLookRight)
                {
                    myTF.eulerAngles = Vector3.zero;
                    isLookRight = true;
                }
            }
        }
        else
        {
            // During the walk-in the enemy faces along x toward the player's lane.
            if (Mathf.Abs(myTF.position.x - targetTF.position.x) > 0.2f)
            {
                myTF.rotation = Quaternion.LookRotation(new Vector3(targetTF.position.x - myTF.position.x, 0, 0));
            }
        }
	}

	/// <summary>
	/// Forward 1 means walking toward the player, -1 walking backward away while still facing the
	/// player, and 2 running. Example: oriWalkSpeed 1.5 with the player 10 away and
	/// MaxSearchTargetDistance 8 gives a run at speed 3 for non-bosses; Stop changes nothing here.
	/// </summary>
	public void SetChangeMoveAnimParam()
	{
        if (isBorned)
        {
            float moveZ = targetTF.position.z - myTF.position.z;
            if (moveZ < 0)
            {
                if (curMoveMode == MoveMode.Left)
                {
                    if(Mathf.Abs(moveZ)>MaxSearchTargetDistance && !isBoss)
                    {
                        myAnimator.SetFloat("Forward", 2);
                        WalkSpeed = 2 * oriWalkSpeed;
                    }
                    else
                    {
                        myAnimator.SetFloat("Forward", 1);
                        WalkSpeed = oriWalkSpeed;
                    }
                }
                else if (curMoveMode == MoveMode.Right)
                {
                    myAnimator.SetFloat("Forward", -1);
                    WalkSpeed = oriWalkSpeed;
                }
            }
            else
            {
                if (curMoveMode == MoveMode.Left)
                {
                    myAnimator.SetFloat("Forward", -1);
                    WalkSpeed = oriWalkSpeed;
                }
                else if (curMoveMode == MoveMode.Right)
                {
                    if (Mathf.Abs(moveZ) > MaxSearchTargetDistance && !isBoss)
                    {
                        myAnimator.SetFloat("Forward", 2);
                        WalkSpeed = 2 * oriWalkSpeed;
                    }
                    else
                    {
                        myAnimator.SetFloat("Forward", 1);
                        WalkSpeed = oriWalkSpeed;
                    }
                }
            }
        }
	}

    /// <summary>
    /// Spawns EffectNum death effects, each after EffectCD seconds, then deactivates the object,
    /// which runs OnDisable; with EffectNum 0 it deactivates at once.
    /// </summary>
    protected IEnumerator StartDead()
    {
        for (int i = 0; i < _Dead.EffectNum;i++ )
        {
            yield return new WaitForSeconds(_Dead.EffectCD);
            // With a positive range each effect is offset randomly on y and z by up to that range.
            if(_Dead.effectRange>0)
            {
                Data.self.objectPool.SetSpawn(_Dead.EffectObj,
                             (_Dead.effectPointTF != null ? _Dead.effectPointTF.position : myTF.position) + new Vector3(0, Random.Range(-_Dead.effectRange, _Dead.effectRange),
                                                                   Random.Range(-_Dead.effectRange, _Dead.effectRange)), Quaternion.identity);
            }
            else
            {
                Data.self.objectPool.SetSpawn(_Dead.EffectObj, _Dead.effectPointTF != null ? _Dead.effectPointTF.position : myTF.position, Quaternion.identity);

            }
			if(_Dead.effectAC != null)
			{
				Data.self.SetPlayEffectAC(_Dead.effectAC);
			}
        }

        gameObject.SetActive(false);
    }



	void Update()
	{
        // A grabbed enemy runs no AI; a grabbed boss only checks whether it has been carried near
        // a door.
        if (isGrab)
        {
            if (isBoss)
            {
                CheckOverGrab();
            }
            return;
        }
		bodyCenterV3 = myTF.position + capsuleColliderCenterV3;
		// Both rays start at the body centre plus the centre offset again and reach 0.3 beyond the
		// radius; with a radius of 0.5 they look 0.8 ahead and behind.
		if(Physics.Raycast(bodyCenterV3 + capsuleColliderCenterV3, myTF.forward, 0.3f + bodyRadius, Data.self.sceneLayerMask)
			||Physics.Raycast(bodyCenterV3 + capsuleColliderCenterV3, -myTF.forward, 0.3f + bodyRadius, Data.self.sceneLayerMask))
		{
			isCollideWall = true;
        }
        else
        {
            isCollideWall = false;
        }
		// Debuffs are ticked before movement so a freeze that just ended or began takes effect
		// this frame, and the special approach sets its move before SetSelectMove.
		setCheckCurDebuff();
		setSkillWithSpecialCondition();
        SetSelectMove();
		SetShadow();
		SetCheckAnimState();
        SetCheckData();
        // The boss intro starts on the first grounded frame with time running, once per life
        // because isShowCamera is reset only in OnDisable.
        if (isBoss && isCollideGround && !isShowCamera && Tool.timeScale != 0)
        {
            isShowCamera = true;
            Data.self.SetPlayEffectAC(BossAudio);
            beStrongBuffTF.gameObject.SetActive(true);
            SetChangeState(StateEnum.BossCome);
        }
	}



	IEnumerator showBossCamera()
	{
		SetChangeState(StateEnum.BossCome);
		yield return new WaitForSeconds(2);
	}


	public override void SetReceiveAttack (int attack, Vector3 force, bool isCrit,hurtEffectType hurtType = hurtEffectType.Normal, DeBuff deBuff = DeBuff.Null,bool isAddForceToBoss = true)
	{
        // Bosses cannot be hurt before they reach the lane, and no enemy can be hurt during the
        // death animation or after it, while its death effects play.
        if (isDead || (!isBorned&&isBoss))
        {
            return;
        }
		// The x part of the force is dropped so hits cannot push the enemy off its lane.
		force = new Vector3(0,force.y,force.z);
		// Example: attack 100 with HurtMultiple 1.5 gives 150, and an Arp value of 0.2 adds 30 for
		// 180.
		attack = (int)(attack*HurtMultiple);
		if(curDebuffType == DeBuff.Arp)
		{
			attack += (int)(attack*ArpReducingValue);
		}
		// Damage numbers are shown only below 9999 and are displayed at ten times the value.
		if(attack<9999)
		{
			if(isCrit)
			{
				Data.self.uiPool.SetSpawn(Data.self.uiCritHurtNumObj, bodyCenterV3, Quaternion.identity).GetComponent<UINumber>().SetImaNum(attack*10);
			}
			else
			{
				Data.self.uiPool.SetSpawn(Data.self.uiHurtNumObj, bodyCenterV3, Quaternion.identity).GetComponent<UINumber>().SetImaNum(attack*10);
			}
		}
        curHp -= attack;
		if(isBoss)
		{
			SetUiBossHP();
		}
        // No knockback during a skill or for a boss when isAddForceToBoss is false, and huge
        // enemies move only for pushes over 6 on z.
        if (curStateEnum != NormalEnemy.StateEnum.Skill)
        {
			if(!isBoss ||(isBoss && isAddForceToBoss != false))
			{
	            if (!isHugeEnemy)
	            {
	                thisRigidbody.AddForce(force, ForceMode.Impulse);
	            }
	            else
	            {
	                if (Mathf.Abs(force.z) > 6)
	                {
	                    thisRigidbody.AddForce(force, ForceMode.Impulse);
	                }
	            }
			}
        }
        Player.self.SetAddCombo();
		for (int i = 0; i < HurtEffectObjs.Length; i++)
		{
			// An effect is spawned only while at most four copies of it are active.
			if (Data.self.objectPool.GetActiveCount(HurtEffectObjs[i]) <= 4)
			{
				Data.self.objectPool.SetSpawn(HurtEffectObjs[i], bodyCenterV3,Quaternion.identity);
			}
		}
		if(curHp<=0)
		{
			setDead();
		}
		else
		{
			if(deBuff != DeBuff.Null)
			{
				setDebuff(deBuff);
			}
			setHurtEffect(hurtType);

			// Upward force picks a launched hurt clip, 3 above SeriousInjuryForceY and 2
			// otherwise; otherwise a z push above SeriousInjuryForceZ picks 1, else 0. Example
			// with SeriousInjuryForceZ 5: a z force of -7 picks 1.
			if(force.y>0)
			{
				if(force.y > SeriousInjuryForceY)
				{
                    willHurtI = 3;
				}
				else
				{
                    willHurtI = 2;
				}
				showTripEffect = true;
			}
			else
			{
				if(Mathf.Abs(force.z) > SeriousInjuryForceZ)
				{
					willHurtI =1;
				}
				else
				{
					willHurtI = 0;
				}
			}
            // Frozen enemies, spider enemies and skill-casting ones take the damage but keep their
            // state.
            if (curStateEnum != StateEnum.Skill && curDebuffType != DeBuff.Forzen && !isSpiderEnemy)
            {
                SetChangeState(StateEnum.Hurt);
            }
            SetChangeMaterial();
		}
	}

	/// <summary>
	/// Repeated calls return at once thanks to isDead.
	/// </summary>
	void setDead()
	{
		if(isDead)
		{
			return;
		}
		isDead = true;
		if(_Dead.speakACs.Length>0)
		{
			Data.self.SetPlayEffectAC(_Dead.speakACs[Random.Range(0,_Dead.speakACs.Length)]);
		}
		// Dead is requested before isWaitDead is set, because SetChangeState ignores every request
		// once isWaitDead is true.
		SetChangeState(StateEnum.Dead);
		isWaitDead = true;
        if (isBoss)
        {
            Data.self.curAttackModeBossEnemyNum--;
            Data.self.curAttackModeEnemyBionts.Remove(this);
            if (Data.self.curAttackModeBossEnemyNum <= 0)
            {
                // A copy is iterated because each setDead call removes the enemy from the shared
                // list; when the last boss falls, every remaining non-boss NormalEnemy dies with
                // it.
                List<Biont> enemys = new List<Biont>(Data.self.curAttackModeEnemyBionts);
                for (int i = 0; i < enemys.Count; i++)
                {
                    if (enemys[i].GetComponent<NormalEnemy>() != null && !enemys[i].GetComponent<NormalEnemy>().isBoss)
                    {
                        enemys[i].GetComponent<NormalEnemy>().setDead();
                    }
                }
            }
        }
        else
        {
            Data.self.curAttackModeEnemyNum--;
            Data.self.curKillEnemyNum++;
            Data.self.curAttackModeEnemyBionts.Remove(this);
        }
    }
	/// <summary>
	/// isBoss and outDoors are cleared here, so a reused instance must have them set again before
	/// it is enabled to act as a boss or to be bounded by doors.
	/// </summary>
	void OnDisable()
	{
		if(isBoss)
		{
			SetUiBossHP();
		}
		isBorned = false;
        isShowCamera = false;
        isBoss = false;
        showTripEffect = false;
		isRetreat = false;
		isSearforTarget = false;
        outDoors = null;
        // Clearing the debuff keeps a stale freeze from blocking state changes in the next life.
        curDebuffType = DeBuff.Null;
        for (int i = 0; i < forzenEffectTFs.Length; i++)
        {
            forzenEffectTFs[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < mySkills.Length; i++)
        {
            mySkills[i].skill.gameObject.SetActive(false);
        }
		if(DebuffTFObj != null && DebuffTFObj.activeSelf)
		{
			Pool.SetRecycleOrDestroy(DebuffTFObj);
		}
		DebuffTFObj = null;
	}

    /// <summary>
    /// Each hit restarts the 0.15 second flash from that hit, so rapid hits keep it showing.
    /// </summary>
    void SetChangeMaterial()
    {
        if(curChangeMaterialTime <= 0)
        {
            hurtSkinEffectTF.gameObject.SetActive(true);
            curChangeMaterialTime = 0.15f;
        }
        else
        {
            curChangeMaterialTime = 0.15f;
        }
    }

	public void SetUiBossHP()
	{
		// Example: 300 hp left of 1000 shows 0.3 on the bar, labelled with the object's name.
		UiMgr.Self.gamePanel.setShowBossHp((float)curHp/(float)_Levels[curLevel].maxHp,myTF.name);
	}
	/// <summary>
	/// Ground contact is tracked through triggers on the scene layer and gates both the end of the
	/// walk-in and the boss intro.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == Data.self.sceneLayer)
		{
            isCollideGround = true;
		}
	}
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.layer == Data.self.sceneLayer)
		{
			isCollideGround = false;
		}
    }

	/// <summary>
	/// Casts down from the pivot only as far as bodyRadius, so the dust spawns once the enemy is
	/// near the ground and is then disarmed; until then it is retried each frame.
	/// </summary>
	void setTripEffect()
	{
		RaycastHit terraginHit;
		if(showTripEffect)
		{
			if(Physics.Raycast(myTF.position, -Vector3.up,out terraginHit, bodyRadius, Data.self.sceneLayerMask))
			{
				Data.self.objectPool.SetSpawn(TripEffectObj,terraginHit.point,Quaternion.identity);
				showTripEffect = false;
			}
		}
	}

	/// <summary>
	/// Takes a random effect from the first entry matching the hurt type; with no match the
	/// previous pick in hurtEffectObj is spawned again.
	/// </summary>
	void setHurtEffect(hurtEffectType hurtType)
	{
		for (int i = 0; i < Data.self.HurtEffects.Length; i++)
		{
			if(hurtType == Data.self.HurtEffects[i].hurtType)
			{
				int randomI = Random.Range(0,Data.self.HurtEffects[i].effects.Length);
				hurtEffectObj = Data.self.HurtEffects[i].effects[randomI];
				break;
			}
		}
		if(hurtEffectObj != null)
		{
			Data.self.objectPool.SetSpawn(hurtEffectObj, new Vector3(bodyCenterV3.x+bodyRadius,bodyCenterV3.y,bodyCenterV3.z),Quaternion.identity,SpawnParentTF);
		}
	}

	/// <summary>
	/// Reapplying the current debuff only refreshes its duration. A different debuff first zeroes
	/// the timer and runs setCheckCurDebuff, which ends the old one and recycles its visual.
	/// </summary>
	void setDebuff(DeBuff debuff)
	{
        if (isBoss)
        {
            thisDebuffEffects = Data.self.getDebuffEffects(BiontType.Boss);
        }
        else
        {
            thisDebuffEffects = Data.self.getDebuffEffects(BiontType.NormalEnemy);
        }
		for (int i = 0; i < thisDebuffEffects.Length; i++)
		{
			if(thisDebuffEffects[i].Debuff == debuff)
			{
				if(debuff != curDebuffType)
				{
					curDebuffTm = 0;
					setCheckCurDebuff();
					debuffObj = thisDebuffEffects[i].effect;
					// With more than four copies of this effect active, the entry is skipped and
					// neither the debuff nor its duration is set.
					if(debuffObj != null && Data.self.objectPool.GetActiveCount(debuffObj)>4)
						continue;

					switch(debuff)
					{
					case DeBuff.Firing:
						ReducingIntervalTm = thisDebuffEffects[i].intervalTm;
						// The fire damage per tick is drawn once per application.
						FireReducingValue = Random.Range(thisDebuffEffects[i].reducingNumMin,thisDebuffEffects[i].reducingNumMax);
						break;
					case DeBuff.Forzen:
                        for (int j = 0; j < forzenEffectTFs.Length;j++ )
                        {
                            forzenEffectTFs[j].gameObject.SetActive(true);
                        }
                        // Move is requested before curDebuffType becomes Forzen below, since
                        // SetChangeState would otherwise reject it.
                        SetChangeState(StateEnum.Move);
						break;
					case DeBuff.Arp:
						ArpReducingValue = thisDebuffEffects[i].reducingNum;
						break;

					}
					if(debuffObj != null)
					{
						if(DebuffTFObj != null && DebuffTFObj.activeSelf)
						{
							Pool.SetRecycleOrDestroy(DebuffTFObj);
						}
						DebuffTFObj = Data.self.objectPool.SetSpawn(debuffObj,bodyCenterV3 + new Vector3(0,0.3f,0),Quaternion.identity,SpawnParentTF);
					}
					curDebuffType = debuff;
					// Starting the tick clock now makes the first fire damage land one interval
					// later.
					ReducingTm = Tool.time;
				}

				curDebuffTm = thisDebuffEffects[i].debuffTm;
				break;
			}
		}
	}

	/// <summary>
	/// Counts down the active debuff's duration and, when it runs out, recycles its visual and
	/// clears the type; the fire debuff also deals its ticks while time remains.
	/// </summary>
	void setCheckCurDebuff()
	{
        switch (curDebuffType)
        {
            case DeBuff.Firing:
                if (curDebuffTm > 0)
                {
                    setFireDebuff();
                    curDebuffTm -= Tool.deltaTime;
                }
                else
                {
                    Pool.SetRecycleOrDestroy(DebuffTFObj);
                    DebuffTFObj = null;
                    curDebuffType = DeBuff.Null;
                }
                break;
            case DeBuff.Forzen:
                if(curDebuffTm <= 0)
                {
                    Pool.SetRecycleOrDestroy(DebuffTFObj);
                    DebuffTFObj = null;
                    for (int i = 0; i < forzenEffectTFs.Length; i++)
                    {
                        forzenEffectTFs[i].gameObject.SetActive(false);
                    }
					curDebuffType = DeBuff.Null;
                }
                else
                {
					curDebuffTm -= Tool.deltaTime;
                }
                break;
            case DeBuff.Arp:
                if (curDebuffTm <= 0)
                {
                    Pool.SetRecycleOrDestroy(DebuffTFObj);
                    DebuffTFObj = null;
                    curDebuffType = DeBuff.Null;
                }
                else
                {
                    curDebuffTm -= Tool.deltaTime;
                }
                break;
            case DeBuff.Null:
                break;
        }
	}

    void setFireDebuff()
	{
		// A fire tick that takes hp to 0 or below kills at once, even on the burn's last frame.
		if(curHp <= 0)
		{
            if (!isDead)
            {
                setDead();
            }
		}
		else
		{
			// Example: interval 1 and last tick at time 5.0 means the next damage comes at 6.0 or
			// later.
			if(Tool.time >= ReducingTm + ReducingIntervalTm)
			{
				curHp-= FireReducingValue;
				Data.self.uiPool.SetSpawn(Data.self.uiDebuffHurtNumObj, bodyCenterV3, Quaternion.identity).GetComponent<UINumber>().SetImaNum(FireReducingValue*10);
				if(isBoss)
				{
					SetUiBossHP();
				}
				ReducingTm = Tool.time;
				if(curHp <= 0)
				{
					setDead();
				}
			}
		}
	}
	void playMoveAudio()
	{
	}

	/// <summary>
	/// Counts moveAudioLength down to zero while isPlaying is set, then clears the flag.
	/// </summary>
	void checkMoveAudio()
	{
		if(isPlaying)
		{
			if(moveAudioLength<=0)
			{
				isPlaying = false;
				moveAudioLength = 0;
			}
			else
			{
				moveAudioLength-=Tool.deltaTime;
			}
		}
	}

    /// <summary>
    /// doors[0] is read as the lower z bound and doors[1] as the upper one.
    /// </summary>
    public void setOutDoor(Transform[] doors)
    {

        outDoors = doors;
    }

    /// <summary>
    /// A non-boss outside the door range on z dies.
    /// </summary>
    void checkOutDoor()
    {
        if(isDead || outDoors == null || outDoors.Length<= 0)
        {
            return;
        }
        if(myTF.position.z < outDoors[0].position.z || myTF.position.z > outDoors[1].position.z)
        {
            setDead();
        }
    }

    /// <summary>
    /// Example: doors at z 0 and 50 release a grabbed boss at z 46, since 46 is at least 45.
    /// </summary>
    void CheckOverGrab()
    {
        if (isDead || outDoors == null || outDoors.Length <= 0)
        {
            return;
        }
        if (myTF.position.z <= outDoors[0].position.z+5 || myTF.position.z >= outDoors[1].position.z-5)
        {
            SetOverGrab();
        }
    }

    /// <summary>
    /// Only a boss can report being near the doors, using the same 5-unit margin as CheckOverGrab.
    /// </summary>
    public bool IsNearTheDoors()
    {
        if(isBoss)
        {
            if (myTF.position.z <= outDoors[0].position.z + 5 || myTF.position.z >= outDoors[1].position.z - 5)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Places the enemy half its capsule height along the current parent's z, tips it according to
    /// the player's facing, and turns physics and its collider off; isGrab then stops the AI in
    /// Update.
    /// </summary>
    public void SetGrabState()
    {
        myTF.localPosition = new Vector3(0, 0, capsuleColliderHeight * 0.5f);
        if (Player.self.isLookRight)
        {
            myTF.eulerAngles = new Vector3(90, 180, 0);
        }
        else
        {
            myTF.eulerAngles = new Vector3(90, 0, 180);
        }
        thisRigidbody.velocity = Vector3.zero;
        thisRigidbody.useGravity = false;
        thisRigidbody.isKinematic = true;
        thisCapsuleCollider.enabled = false;
        isGrab = true;
    }

    /// <summary>
    /// Physics and collider come back and the original parent is restored while keeping the world
    /// pose.
    /// </summary>
    public void SetOverGrab()
    {
        thisRigidbody.useGravity = true;
        thisRigidbody.isKinematic = false;
        thisCapsuleCollider.enabled = true ;
        isGrab = false;
        myTF.SetParent(parentTF,true);
        if (isBoss)
        {
            // A boss is put 3 units inside the nearer door, faces the player and loses a tenth of
            // its max hp; example: max hp 2000 costs 200.
            if(isNearTheFirstDoor())
            {
                myTF.position = new Vector3(myTF.position.x, myTF.position.y, outDoors[0].position.z + 3);
            }
            else
            {
                myTF.position = new Vector3(myTF.position.x, myTF.position.y, outDoors[1].position.z -3);
            }

            transform.localScale = oriLocalScale;
            if (Player.self.myTF.position.z >= myTF.position.z)
            {
                myTF.eulerAngles = new Vector3(0, 0, 0);
            }
            else
            {
                myTF.eulerAngles = new Vector3(0, 180, 0);
            }
            if (!isDead)
            {
                SetReceiveAttack((int)(_Levels[curLevel].maxHp*0.1f), Vector3.zero);
            }
            
        }
        else
        {
            if (!isDead)
            {
                // A non-boss is passed int.MaxValue as the attack with no force.
                SetReceiveAttack(int.MaxValue, Vector3.zero);
            }
        }
    }

    bool isNearTheFirstDoor()
    {
        // Ties go to the first door.
        if (Mathf.Abs(myTF.position.z - outDoors[0].position.z) <= Mathf.Abs(outDoors[1].position.z - myTF.position.z))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

	void SetSpawnBottle()
	{
		if(isBoss)
		{
			return;
		}
		// The roll is 0 to 99 and a bottle drops when it is at most rateBottle; with 5 that is six
		// rolls out of 100.
		int rateRandom = Random.Range(0,100);
		if(rateRandom>rateBottle)
		{
			return;
		}
		GameObject bottle = Data.self.objectPool.SetSpawn(Data.self.bottleObj,myTF.position + Vector3.up,Quaternion.identity);
		bottle.GetComponent<BottleDrop>().BottleExplode();
	}
}
