/*
 * Drives the player character through a state machine. Each frame, Update refreshes the body
 * centre and animator state, runs debuffs, and advances the current state in SetCheckAnimState.
 * The control methods called from UI only act in the states they allow. Damage comes in through
 * SetReceiveAttack and can lead to death and revive. Combo, coin, revive count and win flags are
 * written to Data.self, where the star check and UI read them.
 */
using UnityEngine;

//主角控制：移动、攻击、跳跃、技能、受伤死亡、复活、胜利
public class Player : Biont
{
    /// <summary>
    /// Set in Awake, so the last Player to wake is the one UI code reaches through self.
    /// </summary>
    public static Player self;

    public enum StateEnum
    {
        Move,
        Attack,
        Skill,
        ChangeBody, //飞行技能变身
        Jump,
        Dead,
        ShowRobot,
        Start,      //开场，等待开始
        Win,
    }

    [System.Serializable]
    public class Weapon
    {
        public hurtEffectType hurtType;
        public int attackBase;
        public int attackAddWithLevel;
        public float critRateBase;  //暴击率 0~1
        public float critRateAddWithLevel;
    }

    public int id;  //角色序号（Data._savePlayers的索引）
    public bool isStartOwn; //初始拥有的角色
    public bool isZhanShen; //不受场景机关伤害
    public int bodyRadius = 1;
    public int maxHpBase;
    public int maxHpAddWithLevel;
    public float moveSpeed = 6;
    public float jumpSpeed = 10;
    public float attackDistance = 2;
    public int attackNum = 3;   //普攻连招数，动作 Attack0..
    [Range(0, 1)]
    public float attackFireWithAnim = 0.5f;
    public Vector3 attackForce = new Vector3(0, 0, 3);
    public float comboKeepTime = 2; //超过此时间没有打中则连击清零
    public Weapon[] weapons;
    // 0普攻技能，武器w的两个技能 2w-1 和 2w，7飞行技能
    public Skill[] _Skills;

    [System.NonSerialized]
    public int curHp;
    [System.NonSerialized]
    public float curWeaponAttack;
    [System.NonSerialized]
    public bool isLookRight = true, isBeStrong, isNewSkin, IsDisControl, isRunOrFly, isAutoAttack;
    [System.NonSerialized]
    public StateEnum curStateType;

    Animator myAnimator;
    Rigidbody myRigidbody;
    string curAnimName;
    int maxHp;
    int curWeaponI;
    float curCritRate;
    bool isMoving;
    int attackI;
    bool isAttackFire;
    bool isNextAttack;
    int curSkillI;
    bool isSkillFire;
    bool isWaitDead;
    bool isGameStartShow;
    bool isWinUI;
    float comboTm;
    DebuffEffect curDebuff;
    float debuffTm;
    float reducingTm;

    void Awake()
    {
        self = this;
        myTF = transform;
        myAnimator = GetComponentInChildren<Animator>();
        myRigidbody = GetComponent<Rigidbody>();
    }

    void Start()
    {
        // Weapon level and stage come from the save slot for this character's id, so id must be a
        // valid index into _savePlayers.
        int weaponI = (int)Data.self._savePlayers[id].weaponI;
        SetWeapon(weaponI, Data.self._savePlayers[id].saveWeapons[weaponI].weaponLevel, Data.self._savePlayers[id].saveWeapons[weaponI].weaponStageI);
        SetNewSkin(id);
        // SetNewSkin computes maxHp first, so the player starts at full health.
        curHp = maxHp;
        SetState(StateEnum.Start);
        UiMgr.Self.gamePanel.ShowChuChang(true);
    }

    void Update()
    {
        // Refreshed before the state checks because SetCheckAnimState and SetAttackHurt read both
        // values.
        bodyCenterV3 = myTF.position + Vector3.up * bodyRadius;
        curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        SetCheckDebuff();
        SetShadow();
        SetCheckAnimState();
        //进入战斗房间，停止奔跑
        if (isRunOrFly)
        {
            isRunOrFly = false;
            isMoving = false;
        }
        if (isAutoAttack && Data.self.curGameMode == GameMode.Attack)
        {
            SetControlAttack();
        }
        // Movement also needs control allowed and the Move or Jump state, so attacking or casting
        // stops translation even while the joystick is held.
        bool canMove = isMoving && CanControl() && (curStateType == StateEnum.Move || curStateType == StateEnum.Jump);
        if (canMove)
        {
            myTF.Translate(GetLookV3() * moveSpeed * Tool.deltaTime, Space.World);
        }
        if (curStateType == StateEnum.Move)
        {
            myAnimator.SetFloat("Forward", canMove ? 1 : 0);
        }
        // The combo resets once comboKeepTime seconds pass since the last SetAddCombo, for example
        // 2 seconds without a hit.
        if (Data.self.curComboNum > 0 && Tool.time - comboTm > comboKeepTime)
        {
            Data.self.curComboNum = 0;
        }
    }

    #region 状态
    public void SetState(StateEnum stateEnum)
    {
        //离开技能状态时关闭技能
        if ((curStateType == StateEnum.Skill || curStateType == StateEnum.ChangeBody) && _Skills[curSkillI].gameObject.activeSelf)
        {
            _Skills[curSkillI].gameObject.SetActive(false);
        }
        curStateType = stateEnum;
        // The animation state name is the enum name except for Attack and Skill, which append the
        // move or skill index, so the Animator must have states with these exact names.
        curAnimName = stateEnum.ToString();
        switch (stateEnum)
        {
            case StateEnum.Attack:
                curAnimName = "Attack" + attackI;
                break;
            case StateEnum.Skill:
            case StateEnum.ChangeBody:
                curAnimName = "Skill" + curSkillI;
                isSkillFire = true;
                break;
            case StateEnum.Jump:
                myRigidbody.velocity = Vector3.up * jumpSpeed;
                break;
        }
        // Playing from normalized time 0 restarts the clip even when the same state is entered
        // again, as in chained attacks.
        myAnimator.Play(curAnimName, 0, 0);
    }

    void SetCheckAnimState()
    {
        switch (curStateType)
        {
            case StateEnum.Attack:
                // Damage lands once per swing, at the attackFireWithAnim fraction of the clip;
                // isAttackFire blocks repeats on later frames.
                if (isAttackFire && IsAnimEnd(attackFireWithAnim))
                {
                    isAttackFire = false;
                    SetAttackHurt();
                }
                else if (IsAnimEnd(1))
                {
                    //按住攻击则接下一招
                    if (isNextAttack)
                    {
                        // Chains through the moves in a cycle; with attackNum 3 the order is 0, 1,
                        // 2, 0.
                        SetAttack((attackI + 1) % attackNum);
                    }
                    else
                    {
                        SetState(StateEnum.Move);
                    }
                }
                break;
            case StateEnum.Skill:
            case StateEnum.ChangeBody:
                //动作真正开始后才打开技能，技能自己关闭后回到移动
                if (isSkillFire)
                {
                    if (curAnimatorStateInfo.IsName(curAnimName))
                    {
                        isSkillFire = false;
                        _Skills[curSkillI].gameObject.SetActive(true);
                    }
                }
                else if (!_Skills[curSkillI].gameObject.activeSelf)
                {
                    SetState(StateEnum.Move);
                }
                else if (_Skills[curSkillI].isAutoMove)
                {
                    myTF.Translate(GetLookV3() * _Skills[curSkillI].moveSpeed * Tool.deltaTime, Space.World);
                }
                break;
            case StateEnum.Jump:
                if (IsAnimEnd(1))
                {
                    SetState(StateEnum.Move);
                }
                break;
            case StateEnum.ShowRobot:
                if (IsAnimEnd(1))
                {
                    //开场展示结束后开始对话，对话关闭时进入游戏开始状态
                    if (isGameStartShow)
                    {
                        isGameStartShow = false;
                        SetState(StateEnum.Start);
                        UiMgr.Self.dialogueTF.setPlayerDialogue(UiMgr.DialogueEnum.StartDia);
                    }
                    else
                    {
                        SetState(StateEnum.Move);
                    }
                }
                break;
            case StateEnum.Dead:
                // isWaitDead makes the revive-or-death-screen decision run once per death.
                if (isWaitDead && IsAnimEnd(1))
                {
                    isWaitDead = false;
                    //VIP或宠物提供的复活次数，直接复活
                    if (Data.self.curVipReviveNum > 0)
                    {
                        Data.self.curVipReviveNum--;
                        // A VIP revive goes through SetRevive, which raises curReviveNum, so it
                        // also costs the no-revive star in TaskShow.
                        SetRevive();
                        UiMgr.Self.gamePanel.SetVipRelive();
                    }
                    else
                    {
                        UiMgr.Self.deadTop.gameObject.SetActive(true);
                    }
                }
                break;
            case StateEnum.Win:
                if (IsAnimEnd(1))
                {
                    SetWinUI();
                }
                break;
        }
    }

    bool IsAnimEnd(float normalizedTime)
    {
        // Requires the animator to report the current state name, so a frame that still shows the
        // previous state counts as not ended.
        return curAnimatorStateInfo.IsName(curAnimName) && curAnimatorStateInfo.normalizedTime >= normalizedTime;
    }

    bool CanControl()
    {
        return !IsDisControl && curDebuffType != DeBuff.Forzen;
    }

    Vector3 GetLookV3()
    {
        return isLookRight ? Vector3.forward : Vector3.back;
    }

    /// <summary>
    /// 开场展示机器人（出场界面延时后调用），只在开场状态有效
    /// </summary>
    public void SetGameStartShowRobot()
    {
        if (curStateType != StateEnum.Start)
        {
            return;
        }
        isGameStartShow = true;
        SetState(StateEnum.ShowRobot);
        UiMgr.Self.gamePanel.ShowChuChang(false);
    }

    public void SetGameStartState()
    {
        SetState(StateEnum.Move);
        IsDisControl = false;
    }

    public void SetShowRobot()
    {
        OverAttack();
        SetState(StateEnum.ShowRobot);
    }
    #endregion

    #region 操作
    /// <summary>
    /// isMove为false时停下；isRight为朝向
    /// </summary>
    public void SetControlMove(bool isMove, bool isRight)
    {
        isMoving = isMove;
        // isMoving is always updated, but turning happens only when control is allowed in Move or
        // Jump; the y rotation of 0 or 180 matches the direction GetLookV3 returns.
        if (isMove && isLookRight != isRight && CanControl() && (curStateType == StateEnum.Move || curStateType == StateEnum.Jump))
        {
            isLookRight = isRight;
            myTF.eulerAngles = isRight ? Vector3.zero : new Vector3(0, 180, 0);
        }
    }

    /// <summary>
    /// 按住攻击键时每帧调用
    /// </summary>
    public void SetControlAttack()
    {
        if (!CanControl())
        {
            return;
        }
        // Starts the combo from move 0 when idle. During an attack it only flags the next move,
        // and SetAttack clears the flag, so the key must stay held to keep chaining.
        if (curStateType == StateEnum.Move)
        {
            SetAttack(0);
        }
        else if (curStateType == StateEnum.Attack)
        {
            isNextAttack = true;
        }
    }

    void SetAttack(int i)
    {
        attackI = i;
        isAttackFire = true;
        isNextAttack = false;
        SetState(StateEnum.Attack);
    }

    public void OverAttack()
    {
        isNextAttack = false;
    }

    /// <summary>
    /// 跑动中攻击，不打断跑动
    /// </summary>
    public void SetControlRunAttack()
    {
        if (!CanControl() || (curStateType != StateEnum.Move && curStateType != StateEnum.Jump))
        {
            return;
        }
        // Plays an animator trigger without changing state and deals damage at once, so movement
        // continues.
        myAnimator.SetTrigger("RunAttack");
        SetAttackHurt();
    }

    public void SetControlJump()
    {
        if (!CanControl() || curStateType != StateEnum.Move)
        {
            return;
        }
        SetState(StateEnum.Jump);
    }

    /// <summary>
    /// 释放技能按钮i（0普攻技能，1、2当前武器的技能），返回是否释放
    /// </summary>
    public bool SetControlSkill(int skillI)
    {
        if (!CanControl() || (curStateType != StateEnum.Move && curStateType != StateEnum.Attack))
        {
            return false;
        }
        // Example: with weapon 2, button 1 gives 2*2-2+1 = 3 and button 2 gives 4; button 0 always
        // gives skill 0.
        curSkillI = skillI == 0 ? 0 : 2 * curWeaponI - 2 + skillI;
        SetState(StateEnum.Skill);
        return true;
    }

    public void setFlySkill()
    {
        if (!CanControl() || curStateType != StateEnum.Move)
        {
            return;
        }
        curSkillI = 7;
        SetState(StateEnum.ChangeBody);
    }

    /// <summary>
    /// 对前方攻击范围内的敌人造成武器伤害
    /// </summary>
    void SetAttackHurt()
    {
        // Multipliers apply in order with truncation each time; for example 100 becomes 150 when
        // strong and then 165 with the new skin.
        int attack = (int)curWeaponAttack;
        if (isBeStrong)
        {
            attack = (int)(attack * 1.5f);
        }
        if (isNewSkin)
        {
            attack = (int)(attack * 1.1f);
        }
        Vector3 lookV3 = GetLookV3();
        Collider[] cols = Physics.OverlapSphere(bodyCenterV3, bodyRadius + attackDistance, Data.self.enemyLayerMask);
        for (int i = 0; i < cols.Length; i++)
        {
            Biont biont = cols[i].GetComponent<Biont>();
            // Only enemies less than 90 degrees from the facing direction are hit, which is the
            // half-space in front of the player.
            if (Vector3.Angle(biont.myTF.position - myTF.position, lookV3) < 90)
            {
                // A critical hit doubles the attack before the random spread is added.
                bool isCrit = Random.Range(0f, 1f) < curCritRate;
                // The force's z is multiplied by the facing z of plus or minus one, so knockback
                // always pushes away along the facing direction.
                biont.SetReceiveAttack(Tool.GetAddRandom(isCrit ? attack * 2 : attack), new Vector3(0, attackForce.y, attackForce.z * lookV3.z), isCrit, weapons[curWeaponI].hurtType);
            }
        }
    }
    #endregion

    #region 数值
    public void SetWeapon(int weaponI, int level, int stageI)
    {
        curWeaponI = weaponI;
        // Both values grow linearly with level; for example, base 10 plus 2 per level at level 5
        // gives 20.
        curWeaponAttack = weapons[weaponI].attackBase + weapons[weaponI].attackAddWithLevel * level;
        curCritRate = weapons[weaponI].critRateBase + weapons[weaponI].critRateAddWithLevel * level;
    }

    /// <summary>
    /// 换上选人界面当前的皮肤，新皮肤血量多一成
    /// </summary>
    public void SetNewSkin(int playerI)
    {
        // Only acts when the given character index is this player's id.
        if (playerI != id)
        {
            return;
        }
        isNewSkin = Data.self.isCurNew;
        maxHp = maxHpBase + maxHpAddWithLevel * Data.self._savePlayers[id].level;
        if (isNewSkin)
        {
            // Example: base 100 plus 10 per level at level 3 gives 130, and the new skin makes it
            // 143 after truncation.
            maxHp = (int)(maxHp * 1.1f);
        }
        // Clamps current health when maxHp drops, such as when switching back from a new skin.
        if (curHp > maxHp)
        {
            curHp = maxHp;
        }
    }

    public void SetHp(float multiple)
    {
        // Sets health to a fraction of max, truncated; 0.5 of 143 gives 71.
        curHp = (int)(maxHp * multiple);
    }

    public void SetRecoverHp(float multiple)
    {
        if (isDead)
        {
            return;
        }
        // Heals a fraction of max health, truncated and capped at maxHp, and does nothing while
        // dead.
        curHp = Mathf.Min(maxHp, curHp + (int)(maxHp * multiple));
    }

    public void SetAddCoin(int num)
    {
        Data.self.saveCoin += num;
        Data.self.curCoinGetNum += num;
    }

    public void SetAddCombo()
    {
        Data.self.curComboNum++;
        if (Data.self.curComboNum > Data.self.curMaxComboNum)
        {
            Data.self.curMaxComboNum = Data.self.curComboNum;
        }
        // Restarts the window Update uses to reset the combo.
        comboTm = Tool.time;
    }
    #endregion

    #region 受伤死亡复活
    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, hurtEffectType hurtType, DeBuff deBuff, bool isAddForceToBoss)
    {
        // Incoming attacks are ignored while dead, while isBeStrong is set, or after the win.
        if (isDead || isBeStrong || curStateType == StateEnum.Win)
        {
            return;
        }
        if (curDebuffType == DeBuff.Arp)
        {
            // The Arp debuff raises damage by its fraction; for example, 100 with 0.2 becomes 120.
            attack += (int)(attack * curDebuff.reducingNum);
        }
        myRigidbody.AddForce(force, ForceMode.Impulse);
        UiMgr.Self.gamePanel.setBeAttack();
        SetHurt(attack);
        // A debuff is applied only if the hit did not kill.
        if (!isDead && deBuff != DeBuff.Null)
        {
            SetDebuff(deBuff);
        }
    }

    void SetHurt(int attack)
    {
        curHp -= attack;
        if (curHp <= 0)
        {
            SetDead();
        }
    }

    void SetDead()
    {
        isDead = true;
        isWaitDead = true;
        curHp = 0;
        isMoving = false;
        // Clearing the debuff stops burn damage from continuing on the dead body.
        curDebuffType = DeBuff.Null;
        Data.self.curComboNum = 0;
        OverAttack();
        SetState(StateEnum.Dead);
    }

    public void SetRevive()
    {
        isDead = false;
        isWaitDead = false;
        curHp = maxHp;
        Data.self.curReviveNum++;
        SetState(StateEnum.Move);
    }

    void SetDebuff(DeBuff deBuff)
    {
        // Takes the first effect matching the debuff type and replaces any current debuff,
        // restarting its timer. If there are no effects or none match, nothing changes.
        DebuffEffect[] effects = Data.self.getDebuffEffects(BiontType.Player);
        if (effects == null)
        {
            return;
        }
        for (int i = 0; i < effects.Length; i++)
        {
            if (effects[i].Debuff == deBuff)
            {
                curDebuff = effects[i];
                curDebuffType = deBuff;
                debuffTm = curDebuff.debuffTm;
                reducingTm = Tool.time;
                break;
            }
        }
    }

    void SetCheckDebuff()
    {
        if (curDebuffType == DeBuff.Null)
        {
            return;
        }
        // The duration counts down by frame time, and the debuff clears once it reaches zero.
        debuffTm -= Tool.deltaTime;
        if (debuffTm <= 0)
        {
            curDebuffType = DeBuff.Null;
        }
        else if (curDebuffType == DeBuff.Firing && Tool.time >= reducingTm + curDebuff.intervalTm)
        {
            //灼烧：每隔intervalTm掉血
            reducingTm = Tool.time;
            SetHurt(Random.Range(curDebuff.reducingNumMin, curDebuff.reducingNumMax));
        }
    }
    #endregion

    #region 胜利
    public void SetWinState()
    {
        // The win flag and the star check are set before the Win animation starts, so the stars
        // are decided at the moment of victory.
        Data.self.isGameWin = true;
        IsDisControl = true;
        isMoving = false;
        OverAttack();
        UiMgr.Self.gamePanel.taskShow.FinishCheck(true);
        UiMgr.Self.gamePanel.chapterGoal.FinishCheck();
        SetState(StateEnum.Win);
    }

    /// <summary>
    /// 胜利动作（或胜利镜头动画）结束后打开胜利界面，只打开一次
    /// </summary>
    public void SetWinUI()
    {
        // isWinUI is never cleared here, so the win panel opens at most once per Player instance.
        if (isWinUI)
        {
            return;
        }
        isWinUI = true;
        UiMgr.Self.GameWinPanelTF.gameObject.SetActive(true);
    }
    #endregion
}
