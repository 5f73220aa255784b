/*
 * Drives one enemy each frame as a state machine over Move, Attack, Hurt, Skill, Up and Dead, kept
 * in step with an Animator through its StateI integer. Update refreshes the body centre, ticks the
 * active debuff, picks a walking direction, then acts on the current animator clip: walking and
 * turning toward the player, landing a melee hit partway through an attack clip, running a skill,
 * or recovering from a hit. Damage arrives through SetReceiveAttack, which picks a hurt clip from
 * the hit's force, may apply a Firing, Forzen or Arp debuff, and leads to setDead. OnEnable resets
 * the enemy for the current enemy level and adds it to Data.self's active enemy list, and setDead
 * removes it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using KV;

/// <summary>
/// Movement runs along the world z axis: MoveMode.Right moves toward +z and Left toward -z, and
/// facing is either 0 or 180 degrees of yaw.
/// </summary>
public class GeneralEnemy : Enemy
{

	//Move parameter
	public float WalkSpeed;
	[NonSerialized]
	public MoveMode curMoveMode;
	public enum MoveMode
	{
		Stop,
		Left,
		Right
	}
	/// <summary>
	/// Seconds between melee attacks; copied into curNormalAttackCd each time an attack starts and
	/// counted down in SetCheckData.
	/// </summary>
	public float NormalAttackCd;
	
	//Attack parameter
	public float AttackDistance;
	/// <summary>
	/// Weighted list of melee attacks; each entry's multiple is its share of totalAttackMultiple
	/// when setSelectNormalAttacks draws one.
	/// </summary>
	public AttackClass[] NormalAttacks;
	[System.Serializable]
	public class AttackClass
	{
		/// <summary>
		/// Relative weight; with weights 1 and 3 the second attack is chosen three times in four.
		/// </summary>
		public int multiple;
		public int attackBase;
		public int attackAddWithLevel;
		/// <summary>
		/// Damage at the current level, set in OnEnable as attackBase plus attackAddWithLevel per
		/// level; base 10, add 2, level 3 gives 16.
		/// </summary>
		[System.NonSerialized]
		public int curAttack;
		/// <summary>
		/// Normalized time of the attack clip, from 0 to 1, at which the hit is checked and the
		/// blade effects are shown.
		/// </summary>
		[Range(0,1)]
		public float FireWithAima;
		/// <summary>
		/// Impulse passed to the player together with the damage.
		/// </summary>
		public Vector3 Force;
		public Transform[] KnifeLightTFs;
	}

	//Skill parameter
	public float SkillCd;
	/// <summary>
	/// Weighted skills drawn by setSelectSkills. For a boss, index 0 is the close-range skill
	/// chosen by setChoiceNormalAttackType and is left out of the weights, and
	/// setSkillWithSpecialCondition casts index 2.
	/// </summary>
	public SkillClass[] mySkills;
	[System.Serializable]
	public class SkillClass
	{
		public int multiple;
		public Skill skill;
	}

	//retreat parameter
	[Range (0, 1)]
	public float RetreatMultiple;
	/// <summary>
	/// z distance from the target at which a retreat ends and random movement resumes.
	/// </summary>
	public float RetreatDistance;
	/// <summary>
	/// z distance beyond which the enemy stops wandering and walks straight toward the target.
	/// </summary>
	public float MaxSearchTargetDistance;

	//backHit parameter
	public float HurtMultiple = 1;
	/// <summary>
	/// Force thresholds that pick the heavier hurt clips in SetReceiveAttack.
	/// </summary>
	public float SeriousInjuryForceZ;
	public float SeriousInjuryForceY;
	public GameObject[] dropItems;
	public GameObject[] HurtEffectObjs;
	public GameObject TripEffectObj;
	/// <summary>
	/// Normalized hurt clip time after which the trip effect may spawn under the enemy.
	/// </summary>
	public float HurtEffectWithAnim = 0.6f;
	private GameObject hurtEffectObj;
	private GameObject DebuffTFObj;
	private GameObject debuffObj;
	private DebuffEffect[] thisDebuffEffects;

	//Target parameter
	[NonSerialized]
	public Transform targetTF;

	public bool isBoss;
	/// <summary>
	/// Shown in the inspector only when isBoss is set; enables the repositioning skill used while
	/// the player is frozen.
	/// </summary>
	[VisibilityWithBool ("isBoss", true)]
	public bool isSetSkillWithSpecialCondition;
	/// <summary>
	/// False while the enemy walks in toward the player's x position; once x matches, x is locked
	/// and normal movement begins.
	/// </summary>
	[NonSerialized]
	public bool isBorned;
	[NonSerialized]
	public bool isSearchForTarget;
	[NonSerialized]
	public bool isRetreat;
	private bool isLookRight;
	private bool isWaitDead;
	private bool isAttackFire;
	private bool isSkillFire;
	private bool isShowTripEffect;
	/// <summary>
	/// True while setSkillWithSpecialCondition steers the enemy into position; it blocks random
	/// move choice, timed skills and melee triggers.
	/// </summary>
	private bool isInSetSpecialSkill;

	[NonSerialized]
	public float curNormalAttackCd;
	private float curSkillCd;
	/// <summary>
	/// Time left before choiceMoveMode may pick a new direction.
	/// </summary>
	private float curMoveSelectCd;

	[NonSerialized]
	public int curAttackI;
	[NonSerialized]
	public int curHp;
	[NonSerialized]
	public float bodyRadius;
	/// <summary>
	/// Weight sums fixed in Awake and used as the upper bound of each weighted draw.
	/// </summary>
	[NonSerialized]
	public int totalAttackMultiple;
	[NonSerialized]
	public int totalSkillMultiple;
	public Transform SpawnParentTF;
	/// <summary>
	/// Hurt clip chosen by the last hit; copied into curHurtI only when the Hurt state is actually
	/// entered.
	/// </summary>
	private int willHurtI;
	private int curHurtI;
	private int curSkillI;

	private Vector3 myCapsuleColliderCenterV3;

	[NonSerialized]
	public Rigidbody myRigidbody;
	CapsuleCollider myCapsuleCollider;
	Animator myAnimator;

	public Transform[] forzenEffectTFs;

	public float MinMoveSelectCd;
	public float MaxMoveSelectCd;

	/// <summary>
	/// Debuff bookkeeping: remaining time, the extra damage fraction under Arp, the Tool.time of
	/// the last burn tick, the burn interval and the burn damage per tick.
	/// </summary>
	private float CurDebuffTm;
	private float ArpReducingValue;
	private float ReducingTm;
	private float ReducingIntervalTm;
	private int FireReducingValue;
	/// <summary>
	/// Each member's position is the integer written to the animator's StateI, so reordering the
	/// members changes which state the animator enters.
	/// </summary>
	public StateEnum CurStateEnum;
	public enum StateEnum
	{
		Move,
		Dead,
		Attack,
		Hurt,
		Skill,
		Up
	}

	private static string stateI_Str = "StateI";

	/// <summary>
	/// Collider radius and centre are scaled by localScale.x only, so they match world values when
	/// the scale is uniform.
	/// </summary>
	void Awake ()
	{
		myTF = this.transform;
		myCapsuleCollider = this.GetComponent <CapsuleCollider> ();
		myAnimator = this.GetComponentInChildren<Animator> ();
		bodyRadius = myCapsuleCollider.radius * myTF.localScale.x;
		myRigidbody = this.GetComponent<Rigidbody> ();
		myCapsuleColliderCenterV3 = myCapsuleCollider.center * myTF.localScale.x;
		for (int i = 0; i < NormalAttacks.Length; i++)
		{
			totalAttackMultiple += NormalAttacks [i].multiple;
		}
		// A boss's skill 0 is left out of the sum, matching the loop start in setSelectSkills.
		for (int i = isBoss ? 1 : 0; i < mySkills.Length; i++)
		{
			totalSkillMultiple += mySkills [i].multiple;
		}
	}

	/// <summary>
	/// Runs on each activation, so every per-life value is reset here.
	/// </summary>
	void OnEnable ()
	{
		targetTF = Player.self.myTF;
		setChangeState (StateEnum.Move);
		myRigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		// An enemy placed exactly at the player's x starts in place, facing +z and standing;
		// otherwise it walks in with Forward set to 1.
		if (myTF.position.x == targetTF.position.x)
		{
			isBorned = true;
			myTF.eulerAngles = Vector3.zero;
			isLookRight = true;
			curMoveMode = MoveMode.Stop;
			myAnimator.SetFloat ("Forward", 0);
		} else
		{
			isBorned = false;
			myAnimator.SetFloat ("Forward", 1);
		}
		isWaitDead = false;
		isDead = false;
		for (int i = 0; i < NormalAttacks.Length; i++)
		{
			NormalAttacks [i].curAttack = NormalAttacks [i].attackBase + NormalAttacks [i].attackAddWithLevel * Data.self.curEnemyLevelI;
		}
		curLevel = Data.self.curEnemyLevelI;
		curHp = _Levels [curLevel].maxHp;
		// A random first delay between 0 and SkillCd + 5 seconds spreads out the first skill of
		// enemies enabled together.
		curSkillCd = UnityEngine.Random.Range (0, SkillCd + 5);
		// Registration undone in setDead when the enemy dies.
		Data.self.curAttackModeEnemyNum++;
		Data.self.curAttackModeEnemyBionts.Add (this);
	}

	/// <summary>
	/// 切换各种状态
	/// </summary>
	/// <param name="stateEnum">State Enum.</param>
	public void setChangeState (StateEnum stateEnum)
	{
		// While frozen, only a switch to Move or Dead is accepted, and Move is forced to a standing
		// pose; attack, hurt, skill and up requests are dropped.
		if (curDebuffType == DeBuff.Forzen && stateEnum != StateEnum.Dead)
		{
			if (stateEnum == StateEnum.Move)
			{
				myAnimator.SetInteger (stateI_Str, (int)stateEnum);
				CurStateEnum = stateEnum;
				myAnimator.SetFloat ("Forward", 0);
			}
		} else
		{
			SetAnimParam (stateEnum);
		}
	}

	/// <summary>
	/// 切换动画参数
	/// </summary>
	/// <param name="stateEnum"></param>
	private void SetAnimParam (StateEnum stateEnum)
	{
		// Per-state setup runs before StateI is written, so AttackI, HurtI or SkillI already hold
		// the new value when the state changes.
		switch (stateEnum)
		{
		case StateEnum.Attack:
			isAttackFire = true;
			curNormalAttackCd = NormalAttackCd;
			setSelectNormalAttacks ();
			//设置引起animator变化
			myAnimator.SetInteger ("AttackI", curAttackI);
			break;
		case StateEnum.Hurt:
			curHurtI = willHurtI;
			myAnimator.SetInteger ("HurtI", curHurtI);
			// A new hit while already hurt restarts the hurt clip from the beginning, because
			// StateI alone would not change.
			if (CurStateEnum == StateEnum.Hurt)
			{
				myAnimator.Play ("Hurt" + curHurtI.ToString (), 0, 0);
			}
			break;
		// The caller sets curSkillI first; here the skill is armed to start on the next
		// SetCheckAnimState pass and its cooldown restarted.
		case StateEnum.Skill:
			isSkillFire = true;
			curSkillCd = SkillCd;
			//设置引起animator变化
			myAnimator.SetInteger ("SkillI", curSkillI);
			break;
		}
		myAnimator.SetInteger (stateI_Str, (int)stateEnum);
		CurStateEnum = stateEnum;
	}

	/// <summary>
	/// 通过当前animator状态执行操作
	/// </summary>
	private void SetCheckAnimState ()
	{
		// Each case acts only once the animator is in the matching clip, so nothing happens during
		// transitions.
		curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo (0);
		switch (CurStateEnum)
		{
		case StateEnum.Move:
			if (curAnimatorStateInfo.IsName ("Move"))
			{
				SetRotationToTarget ();
				SetChangeMoveAnimParam ();


				// After the walk-in, movement is along world z, independent of facing.
				if (isBorned)
				{
					if (curMoveMode == MoveMode.Right)
					{
						myTF.Translate (Vector3.forward * WalkSpeed * Tool.deltaTime, Space.World);
					} else if (curMoveMode == MoveMode.Left)
					{
						myTF.Translate (-Vector3.forward * WalkSpeed * Tool.deltaTime, Space.World);
					}
				} else
				{
					// Walk-in: when the remaining x gap fits within one frame's step, snap to the
					// target x, face +z, stop and freeze x so later movement stays on one z line;
					// otherwise step along the local forward.
					if (Mathf.Abs (myTF.position.x - targetTF.position.x) <= WalkSpeed * Tool.deltaTime)
					{
						var myPosition = myTF.position;
						myPosition.x = targetTF.position.x;
						myTF.position = myPosition;
						myTF.eulerAngles = Vector3.zero;
						isLookRight = true;
						curMoveMode = MoveMode.Stop;
						myAnimator.SetFloat ("Forward", 0);
						myRigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX;
						isBorned = true;
					} else
					{
						myTF.Translate (Vector3.forward * WalkSpeed * Tool.deltaTime);
					}
				}

				//检测攻击状态
				if (NormalAttacks.Length > 0 && curNormalAttackCd <= 0)
				{
					// The trigger range is half the attack reach past the body radius, while the
					// hit itself uses the full reach; only colliders less than 90 degrees from
					// forward count.
					Collider[] cols = Physics.OverlapSphere (bodyCenterV3, bodyRadius + AttackDistance * 0.5f, Data.self.playerLayerMask);
					foreach (Collider col in cols)
					{
						if (Vector3.Angle (col.transform.position - myTF.position, myTF.forward) < 90)
						{
							if (!isInSetSpecialSkill)
							{
								setChoiceNormalAttackType ();
							}
						}
					}
				}
			}
			break;
		case StateEnum.Attack:
			// The hit lands once per swing: isAttackFire, set by SetAnimParam, is cleared the
			// first frame normalized time reaches FireWithAima, so 0.4 checks damage 40% into the
			// clip.
			if (isAttackFire && curAnimatorStateInfo.normalizedTime >= NormalAttacks [curAttackI].FireWithAima && curAnimatorStateInfo.IsName ("Attack" + curAttackI.ToString ()))
			{
				isAttackFire = false;
				for (int i = 0; i < NormalAttacks[curAttackI].KnifeLightTFs.Length; i++)
				{
					NormalAttacks [curAttackI].KnifeLightTFs [i].gameObject.SetActive (true);
				}
				//设置斩击伤害
				Collider[] cols = Physics.OverlapSphere (bodyCenterV3, bodyRadius + AttackDistance, Data.self.playerLayerMask);
				foreach (Collider col in cols)
				{
					if (Vector3.Angle (col.transform.position - myTF.position, myTF.forward) < 90)
					{
						//发起伤害
						col.GetComponent <Player> ().SetReceiveAttack (NormalAttacks [curAttackI].curAttack, NormalAttacks [curAttackI].Force);
					}
				}
			} else if (curAnimatorStateInfo.normalizedTime >= 1 && curAnimatorStateInfo.IsName ("Attack" + curAttackI.ToString ()))
			{
				// After the clip ends, setRetreat decides between retreating and random movement.
				setRetreat ();
			}
			break;
		case StateEnum.Skill:
			// Effects follow the enemy every frame; the first frame activates the skill object,
			// and once the skill deactivates itself the enemy returns to Move and hides the shown
			// effects.
			mySkills [curSkillI].skill.SetEffectsFollow ();
			if (isSkillFire)
			{
				isSkillFire = false;
				mySkills [curSkillI].skill.gameObject.SetActive (true);
			} else
			{
				if (!mySkills [curSkillI].skill.gameObject.activeSelf)
				{
					setChangeState (StateEnum.Move);
					//隐藏特效
					for (int i = 0; i < mySkills [curSkillI].skill.showEffects.Length; i++)
					{
						mySkills [curSkillI].skill.showEffects [i].targetTF.gameObject.SetActive (false);
					}
				}
			}
			if (mySkills [curSkillI].skill.isAutoMove)
			{
				myTF.Translate (Vector3.forward * mySkills [curSkillI].skill.moveSpeed * Tool.deltaTime);
			}
			break;
		case StateEnum.Hurt:
			if (curAnimatorStateInfo.IsName ("Hurt" + curHurtI.ToString ()))
			{
				if (curAnimatorStateInfo.normalizedTime > HurtEffectWithAnim && isShowTripEffect)
				{
					setTripEffect ();
				}
				if (curAnimatorStateInfo.normalizedTime >= 1)
				{
					// Only hurt clip 2 is followed by the Up clip; clips 0, 1 and 3 end with
					// setRetreat.
					if (curHurtI == 2)
					{
						setChangeState (StateEnum.Up);
					} else
					{
						setRetreat();
					}
				}
			}
			break;
		case StateEnum.Up:
			if (curAnimatorStateInfo.normalizedTime >= 1 && curAnimatorStateInfo.IsName ("Up"))
			{
				setRetreat ();
			}
			break;
		case StateEnum.Dead:
			// isWaitDead makes the death effects and coins start once, when the Dead clip
			// finishes.
			if (isWaitDead && curAnimatorStateInfo.normalizedTime >= 1 && curAnimatorStateInfo.IsName ("Dead"))
			{
				isWaitDead = false;
				StartCoroutine (StartDead ());
				SetSpawnCoin ();
			}
			break;
		}
	}

	/// <summary>
	/// Chooses the direction for the frame: frozen enemies stop; a target beyond
	/// MaxSearchTargetDistance in z starts chasing, which lasts until setRetreat clears it; a
	/// retreat lasts until RetreatDistance is reached; otherwise a random choice is made when its
	/// cooldown allows.
	/// </summary>
	private void SetSelectMove ()
	{
		if (!isBorned)
		{
			return;
		}
		if (curDebuffType == DeBuff.Forzen)
		{
			if (curMoveMode != MoveMode.Stop)
			{
				curMoveMode = MoveMode.Stop;
			}
		} else
		{
			if (Mathf.Abs (targetTF.position.z - myTF.position.z) >= MaxSearchTargetDistance && !isInSetSpecialSkill && !isSearchForTarget)
			{
				isSearchForTarget = true;
			}

			if (isSearchForTarget)
			{
				curMoveMode = targetTF.position.z > myTF.position.z ? MoveMode.Right : MoveMode.Left;
			} else if (isRetreat)
			{
				if (Mathf.Abs (targetTF.position.z - myTF.position.z) >= RetreatDistance)
				{
					isRetreat = false;
					choiceMoveMode ();
				}
			} else
			{
				choiceMoveMode ();
			}
		}
	}

	public void choiceMoveMode ()
	{
		if (curMoveSelectCd <= 0 && !isInSetSpecialSkill)
		{
			// Integer Random.Range excludes the upper bound, so Stop, Left and Right each have a
			// one in three chance.
			int num = UnityEngine.Random.Range (0, 3);
			if (num == 0)
			{
				curMoveMode = MoveMode.Stop;
				myAnimator.SetFloat ("Forward", 0);
			} else if (num == 1)
			{
				curMoveMode = MoveMode.Left;
			} else
			{
				curMoveMode = MoveMode.Right;
			}
			// The next choice waits a random time between MinMoveSelectCd and MaxMoveSelectCd.
			curMoveSelectCd = UnityEngine.Random.Range (MinMoveSelectCd, MaxMoveSelectCd);
		}
	}

	private void setRetreat ()
	{
		// With probability RetreatMultiple the enemy walks away, so 0.3 retreats about three times
		// in ten; otherwise the move cooldown is cleared so a new random direction is picked next
		// frame.
		if (RetreatMultiple <= UnityEngine.Random.Range (0f, 1f))
		{
			curMoveSelectCd = 0;
			isRetreat = false;
		} else
		{
			isRetreat = true;
			float thisDistance = targetTF.position.z - myTF.position.z;
			// A target at lower z means moving Right, away from it.
			curMoveMode = thisDistance < 0 ? MoveMode.Right : MoveMode.Left;
		}
		isSearchForTarget = false;
		setChangeState (StateEnum.Move);
	}

	/// <summary>
	/// Weighted draw: a number in [0, totalSkillMultiple) is walked through the weights. With
	/// weights 2 and 5 and a draw of 4, the first fails, 4 - 2 leaves 2, and the second is chosen.
	/// With all weights zero, curSkillI keeps its previous value.
	/// </summary>
	private void setSelectSkills ()
	{
		int thisRandomMultiple = UnityEngine.Random.Range (0, totalSkillMultiple);
		for (int i = isBoss ? 1 : 0; i < mySkills.Length; i++)
		{
			if (mySkills [i].multiple > thisRandomMultiple)
			{
				curSkillI = i;
				break;
			} else
			{
				thisRandomMultiple -= mySkills [i].multiple;
			}
		}
	}

	/// <summary>
	/// Same weighted draw as setSelectSkills, over every melee attack.
	/// </summary>
	private void setSelectNormalAttacks ()
	{
		int thisRandomMultiple = UnityEngine.Random.Range (0, totalAttackMultiple);
		for (int i = 0; i < NormalAttacks.Length; i++)
		{
			if (NormalAttacks [i].multiple > thisRandomMultiple)
			{
				curAttackI = i;
				break;
			} else
			{
				thisRandomMultiple -= NormalAttacks [i].multiple;
			}
		}
	}

	/// <summary>
	/// In range, a boss casts skill 0 instead of a melee attack.
	/// </summary>
	private void setChoiceNormalAttackType ()
	{
		if (isBoss)
		{
			curSkillI = 0;
			setChangeState (StateEnum.Skill);
		} else
		{
			setChangeState (StateEnum.Attack);
		}
	}

	/// <summary>
	/// Counts cooldowns down while alive. When the skill cooldown reaches zero after the walk-in, a
	/// skill is drawn and started, and SetAnimParam resets the cooldown; if the switch is refused,
	/// as while frozen, the cooldown stays at zero and the skill is tried again next frame.
	/// </summary>
	private void SetCheckData ()
	{
		if (CurStateEnum != StateEnum.Dead)
		{
			if (curMoveSelectCd > 0)
			{
				curMoveSelectCd -= Tool.deltaTime;
			}
			if (curNormalAttackCd > 0)
			{
				curNormalAttackCd -= Tool.deltaTime;
			} 
			if (mySkills.Length > 0)
			{
				if (curSkillCd > 0)
				{
					curSkillCd -= Tool.deltaTime;
				} else
				{
					if (isBorned && !isInSetSpecialSkill)
					{
						setSelectSkills ();
						setChangeState (StateEnum.Skill);
					}
				}
			}
		}
	}

	/// <summary>
	/// While the player is frozen, the boss walks to a point 3.5 units from the player on its own
	/// side and, once within 0.5 units with the skill cooldown done, casts skill 2. With the player
	/// at z 10 and the boss at z 4, the goal is 6.5, so it moves Right until z lies between 6.0 and
	/// 7.0.
	/// </summary>
	private void setSkillWithSpecialCondition ()
	{
		if (isSetSkillWithSpecialCondition)
		{
			if (Player.self.curDebuffType == DeBuff.Forzen)
			{
				// Entering this mode cancels chasing and retreat once.
				if (!isInSetSpecialSkill)
				{
					isInSetSpecialSkill = true;
					isSearchForTarget = false;
					isRetreat = false;
					setChangeState (StateEnum.Move);
				}
				float targetMoveZ;
				if (targetTF.position.z > myTF.position.z)
				{
					targetMoveZ = targetTF.position.z - 3.5f;
					if (Mathf.Abs (myTF.position.z - targetMoveZ) > 0.5f)
					{
						if (myTF.position.z < targetMoveZ)
						{
							curMoveMode = MoveMode.Right;
						} else
						{
							curMoveMode = MoveMode.Left;
						}
					} else
					{
						curMoveMode = MoveMode.Stop;
					}
				} else
				{
					targetMoveZ = targetTF.position.z + 3.5f;
					if (Mathf.Abs (myTF.position.z - targetMoveZ) > 0.5f)
					{
						if (myTF.position.z < targetMoveZ)
						{
							curMoveMode = MoveMode.Right;
						} else
						{
							curMoveMode = MoveMode.Left;
						}
					} else
					{
						curMoveMode = MoveMode.Stop;
					}
				}
				if (Mathf.Abs (myTF.position.z - targetMoveZ) <= 0.5f && curSkillCd <= 0 && CurStateEnum != StateEnum.Dead)
				{
					curSkillI = 2;
					setChangeState (StateEnum.Skill);
					isInSetSpecialSkill = false;
				}
			} else if (isInSetSpecialSkill)
			{
				// If the player thaws before the cast, normal behaviour resumes.
				isInSetSpecialSkill = false;
			}
		}
	}

	/// <summary>
	/// 转向目标
	/// </summary>
	private void SetRotationToTarget ()
	{
		if (isBorned)
		{
			// Within 2 units, or with a vertical gap larger than the trigger range, facing stays
			// as it is.
			if (Vector3.Distance (targetTF.position, myTF.position) < 2)
			{
				//距离太近太近
				return;
			}
			//判断逻辑
			Vector3 thisDistance = targetTF.position - myTF.position;
			if (Mathf.Abs (thisDistance.y) > (bodyRadius + AttackDistance * 0.5f))
			{
				//不转向
				return;
			}
			if (thisDistance.z < 0)
			{
				//应该转向左方
				if (isLookRight)
				{
					myTF.eulerAngles = new Vector3 (0, 180, 0);
					isLookRight = false;
				}
			} else
			{
				//应该转向右方
				if (!isLookRight)
				{
					myTF.eulerAngles = Vector3.zero;
					isLookRight = true;
				}
			}
		}
	}

	/// <summary>
	/// 修改移动方式动画参数
	/// </summary>
	public void SetChangeMoveAnimParam ()
	{
		// Forward is 1 when the move direction points toward the target on z and -1 when it points
		// away; Stop leaves the value unchanged here.
		if (isBorned)
		{
			float thisDistance = targetTF.position.z - myTF.position.z;
			if (thisDistance < 0)
			{
				//应该转向左方
				if (curMoveMode == MoveMode.Left)
				{
					myAnimator.SetFloat ("Forward", 1);
				} else if (curMoveMode == MoveMode.Right)
				{
					myAnimator.SetFloat ("Forward", -1);
				}
			} else
			{
				//应该转向右方
				if (curMoveMode == MoveMode.Left)
				{
					myAnimator.SetFloat ("Forward", -1);
				} else if (curMoveMode == MoveMode.Right)
				{  
					myAnimator.SetFloat ("Forward", 1);
				}
			}
		}
	}

	/// <summary>
	/// Spawns EffectNum death effects, one every EffectCD seconds, scattered by up to effectRange
	/// in y and z around effectPointTF or the enemy, then deactivates the enemy.
	/// </summary>
	protected IEnumerator StartDead ()
	{
		for (int i = 0; i < _Dead.EffectNum; i++)
		{
			yield return new WaitForSeconds (_Dead.EffectCD);
			if (_Dead.effectRange > 0)
			{
				Data.self.objectPool.SetSpawn (
					_Dead.EffectObj,
					(_Dead.effectPointTF == null ? myTF.position : _Dead.effectPointTF.position) + new Vector3 (0, UnityEngine.Random.Range (-_Dead.effectRange, _Dead.effectRange), UnityEngine.Random.Range (-_Dead.effectRange, _Dead.effectRange)),
					Quaternion.identity);
			} else
			{
				Data.self.objectPool.SetSpawn (
					_Dead.EffectObj, 
					_Dead.effectPointTF == null ? myTF.position : _Dead.effectPointTF.position
				);
			}
			if (_Dead.effectAC != null)
			{
				Data.self.SetPlayEffectAC (_Dead.effectAC);
			}
		}
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// 设置敌人体力Ui
	/// </summary>
	public void SetUiBossHP ()
	{
		// Sends the HP fraction; 150 of 600 gives 0.25.
		UiMgr.Self.gamePanel.setShowBossHp ((float)curHp / _Levels [curLevel].maxHp, myTF.name);
	}

	void Update ()
	{
		// The body centre is refreshed first because the hit checks and spawns later in the frame
		// use it, and the debuff tick runs before movement so a thaw or freeze applies this frame.
		bodyCenterV3 = myTF.position + myCapsuleColliderCenterV3;
		setCheckCurDebuff ();
		SetSelectMove ();
		SetShadow ();
		SetCheckAnimState ();
		setSkillWithSpecialCondition ();
		SetCheckData ();
	}

	public override void SetReceiveAttack (int attack, Vector3 force, bool isCrit = false, hurtEffectType hurtType = hurtEffectType.Normal, DeBuff deBuff = DeBuff.Null)
	{
		// Hits on an enemy with no HP left are ignored.
		if (curHp <= 0)
		{
			return;
		}
		// Damage is scaled by HurtMultiple, then Arp adds its fraction: 100 with HurtMultiple 1.5
		// gives 150, and Arp 0.2 adds 30 for 180.
		attack = (int)(attack * HurtMultiple);
		if (curDebuffType == DeBuff.Arp)
		{
			attack += (int)(attack * ArpReducingValue);
		}
		//伤害
		if (attack < 9999)
		{
			if (isCrit)
			{
				Data.self.uiPool.SetSpawn (Data.self.uiCritHurtNumObj, bodyCenterV3)
					.GetComponent<UINumber> ().SetImaNum (attack);
			} else
			{
				Data.self.uiPool.SetSpawn (Data.self.uiHurtNumObj, bodyCenterV3)
					.GetComponent<UINumber> ().SetImaNum (attack);
			}
		}
		curHp -= attack;
		//出现boss状态不应该受力
		if (!isBoss)
		{
			if (CurStateEnum != StateEnum.Skill && !isBoss)
			{
				myRigidbody.AddForce (force, ForceMode.Impulse);
			}
		}
		// Every hit, fatal or not, adds to the player's combo.
		Player.self.SetAddCombo ();
		//出现受伤特效
		for (int i = 0; i < HurtEffectObjs.Length; i++)
		{
			Data.self.objectPool.SetSpawn (HurtEffectObjs [i], bodyCenterV3);
		}
		setHurtEffect (hurtType);
		//判断死亡，还是切换受伤状态
		if (curHp <= 0)
		{
			setDead ();
		} else
		{
			if (deBuff != DeBuff.Null)
			{
				setDebuff (deBuff);
			}
			// Upward force means a knock-up: above SeriousInjuryForceY uses hurt clip 3, otherwise
			// 2, and both queue the trip effect; otherwise a z force beyond SeriousInjuryForceZ
			// uses clip 1 and smaller hits clip 0. Force (0, 0, 6) with SeriousInjuryForceZ 5
			// gives clip 1.
			if (force.y > 0)
			{
				//用力y判断是否处于受飞状态
				//进入一重或者二重受伤
				if (force.y > SeriousInjuryForceY)
				{
					willHurtI = 3;
				} else
				{
					willHurtI = 2;
				}
				isShowTripEffect = true;
			} else if (Mathf.Abs (force.z) > SeriousInjuryForceZ)
			{
				//用力z判断是否是一重或者二重受伤
				willHurtI = 1;
			} else
			{
				willHurtI = 0;
			}
			// Skills are not interrupted and frozen enemies do not flinch, though willHurtI is
			// still updated.
			if (CurStateEnum != StateEnum.Skill && curDebuffType != DeBuff.Forzen)
			{
				setChangeState (StateEnum.Hurt);
			}
		}
	}

	/// <summary>
	/// 切换死亡状态
	/// </summary>
	private void setDead ()
	{ 
		// isDead lets setFireDebuff skip a second death; isWaitDead lets SetCheckAnimState start
		// StartDead once the Dead clip ends.
		isDead = true;
		isWaitDead = true;
		if (_Dead.speakACs.Length > 0)
		{
			Data.self.SetPlayEffectAC (_Dead.speakACs [UnityEngine.Random.Range (0, _Dead.speakACs.Length)]);
		}
		//改变状态
		setChangeState (StateEnum.Dead);
		//范围攻击小怪
		if (isBoss)
		{
			//范围攻击小怪
			Collider[] cols = Physics.OverlapSphere (Player.self.myTF.position, 50, Data.self.enemyLayerMask);
			// Normal enemies within 50 units of the player receive an int.MaxValue hit.
			for (int i = 0; i < cols.Length; i++)
			{
				if (cols [i].CompareTag ("NormalEnemy"))
				{
					cols [i].GetComponent <Enemy> ().SetReceiveAttack (int.MaxValue, Vector3.zero);
				}
			}
		}
		//计入击杀，移出当前房间的敌人（OnEnable 时加入）
		Data.self.curAttackModeEnemyNum--;
		Data.self.curKillEnemyNum++;
		Data.self.curAttackModeEnemyBionts.Remove (this);
	}

	/// <summary>
	/// Clears the debuff and per-life flags so the next activation starts without leftover state,
	/// and returns a still-active debuff effect to its pool.
	/// </summary>
	void OnDisable ()
	{
		isBoss = false;
		isShowTripEffect = false;
		isRetreat = false;
		isSearchForTarget = false;
		curDebuffType = DeBuff.Null;
		for (int i = 0; i < forzenEffectTFs.Length; i++)
		{
			forzenEffectTFs [i].gameObject.SetActive (false);
		}
		if (DebuffTFObj != null && DebuffTFObj.activeSelf)
		{
			Pool.SetRecycleOrDestroy (DebuffTFObj);
		}
		DebuffTFObj = null;
	}

	/// <summary>
	/// Spawns once per knock-up, at the ground point found by a downward ray no longer than
	/// bodyRadius; if no ground is hit, it is tried again next frame while the hurt clip plays.
	/// </summary>
	private void setTripEffect ()
	{
		if (isShowTripEffect)
		{
			RaycastHit hit;
			if (Physics.Raycast (myTF.position, - Vector3.up, out hit, bodyRadius, Data.self.sceneLayerMask))
			{
				Data.self.objectPool.SetSpawn (TripEffectObj, hit.point);
				isShowTripEffect = false;
			}
		}
	}

	/// <summary>
	/// Picks a random effect from the HurtEffects entry matching hurtType and spawns it offset by
	/// bodyRadius in x; if no entry matches, hurtEffectObj keeps the effect picked by an earlier
	/// hit.
	/// </summary>
	private void setHurtEffect (hurtEffectType hurtType)
	{
		for (int i = 0; i < Data.self.HurtEffects.Length; i++)
		{
			if (hurtType == Data.self.HurtEffects [i].hurtType)
			{
				int random = UnityEngine.Random.Range (0, Data.self.HurtEffects [i].effects.Length);
				hurtEffectObj = Data.self.HurtEffects [i].effects [random];
				break;
			}
		}
		if (hurtEffectObj != null)
		{
			Data.self.objectPool.SetSpawn (hurtEffectObj, new Vector3 (bodyCenterV3.x + bodyRadius, bodyCenterV3.y, bodyCenterV3.z), 
				Quaternion.identity, SpawnParentTF);
		}
	}

	/// <summary>
	/// Reads the debuff's settings for bosses or normal enemies; reapplying the current debuff only
	/// refreshes its timer, while a new one is set up once.
	/// </summary>
	private void setDebuff (DeBuff debuff)
	{
		if (isBoss)
		{
			thisDebuffEffects = Data.self.getDebuffEffects (BiontType.Boss);
		} else
		{
			thisDebuffEffects = Data.self.getDebuffEffects (BiontType.NormalEnemy);
		}
		for (int i = 0; i < thisDebuffEffects.Length; i++)
		{
			if (thisDebuffEffects [i].Debuff == debuff)
			{
				CurDebuffTm = thisDebuffEffects [i].debuffTm;
				if (debuff != curDebuffType)
				{
					// A different debuff first ends the current one at a 0 timer, which recycles its
					// effect and hides the frozen markers.
					CurDebuffTm = 0;
					setCheckCurDebuff ();
					CurDebuffTm = thisDebuffEffects [i].debuffTm;
					debuffObj = thisDebuffEffects [i].effect;
					switch (debuff)
					{
					case DeBuff.Firing:
						// Burn damage per tick is drawn once per application, from reducingNumMin
						// up to but not including reducingNumMax.
						ReducingIntervalTm = thisDebuffEffects [i].intervalTm;
						FireReducingValue = UnityEngine.Random.Range (thisDebuffEffects [i].reducingNumMin, 
							thisDebuffEffects [i].reducingNumMax);
						break;
					case DeBuff.Forzen:
						for (int j = 0; j < forzenEffectTFs.Length; j++)
						{
							forzenEffectTFs [j].gameObject.SetActive (true);
						}
						// Forces Move so the frozen rule in setChangeState takes over from any
						// current clip.
						setChangeState (StateEnum.Move);
						break;
					case DeBuff.Arp:
						ArpReducingValue = thisDebuffEffects [i].reducingNum;
						break;
					}
					if (debuffObj != null)
					{
						DebuffTFObj = Data.self.objectPool.SetSpawn (debuffObj, bodyCenterV3 + new Vector3 (0, 0.3f, 0), Quaternion.identity, SpawnParentTF);
					}
					curDebuffType = debuff;
					// The burn interval counts from now, so the first tick comes
					// ReducingIntervalTm later.
					ReducingTm = Tool.time;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Counts the active debuff down each frame; at zero it recycles the debuff effect and clears
	/// curDebuffType, and while time remains a burn also applies its ticks.
	/// </summary>
	private void setCheckCurDebuff ()
	{
		switch (curDebuffType)
		{
		case DeBuff.Firing:
			if (CurDebuffTm > 0)
			{
				setFireDebuff ();
				CurDebuffTm -= Tool.deltaTime;
			} else
			{
				Pool.SetRecycleOrDestroy (DebuffTFObj);
				DebuffTFObj = null;
				curDebuffType = DeBuff.Null;
			}
			break;
		case DeBuff.Forzen:
			if (CurDebuffTm <= 0)
			{
				Pool.SetRecycleOrDestroy (DebuffTFObj);
				DebuffTFObj = null;
				for (int i = 0; i < forzenEffectTFs.Length; i++)
				{
					forzenEffectTFs [i].gameObject.SetActive (false);
				}
				curDebuffType = DeBuff.Null;
			} else
			{
				CurDebuffTm -= Tool.deltaTime;
			}
			break;
		case DeBuff.Arp:
			if (CurDebuffTm <= 0)
			{
				Pool.SetRecycleOrDestroy (DebuffTFObj);
				DebuffTFObj = null;
				curDebuffType = DeBuff.Null;
			} else
			{
				CurDebuffTm -= Tool.deltaTime;
			}
			break;
		case DeBuff.Null:
			break;
		}
	}

	private void setFireDebuff ()
	{
		// HP already at zero from another source ends in death here if setDead has not run.
		if (curHp <= 0)
		{
			if (!isDead)
			{
				setDead ();
			}
		} else
		{
			// Burning removes FireReducingValue every ReducingIntervalTm seconds; a tick that
			// takes HP to 0 or below kills at once, even on the burn's last frame.
			if (Tool.time >= ReducingTm + ReducingIntervalTm)
			{
				curHp -= FireReducingValue;
				Data.self.uiPool.SetSpawn (Data.self.uiHurtNumObj, bodyCenterV3)
					.GetComponent<UINumber> ().SetImaNum (FireReducingValue);
				ReducingTm = Tool.time;
				if (curHp <= 0)
				{
					setDead ();
				}
			}
		}
	}
}
