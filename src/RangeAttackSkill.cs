/*
 * Damages every Biont within Distance of the parent Biont and pushes it away along z. The attack
 * value is computed once per enable, from player level, weapon and buffs for a player, or from the
 * enemy level for an enemy. Update either hits once per enable or, in loop mode, hits every
 * AttackCD seconds. Front attacks hit only targets ahead of the Biont and also shake the camera;
 * Scope attacks hit the whole sphere. A shared flag keeps the hit sound from restarting until 70%
 * of its length has passed.
 */
using System;
using UnityEngine;

public class RangeAttackSkill : MonoBehaviour
{
    public enum AttackType
    {
        Front,
        Scope,

    }
    public enum SelfType
    {
        Player,
        Enemy,
    }

    public AttackType attackType;

    public SelfType selfType;

    LayerMask attackTargetLayerMask;
    public AudioClip hitAC;

    public int attackBase;
    public int attackAddWithLevel;
    
    public float ForceY;
    public float minForceZ;
    public float maxForceZ;

    private int attack;//计算后

    public float Distance;
    
    public DeBuff debuff;

    [Serializable]
    public class LoopAtt
    {
        public bool isLoopHurt = false;

        [KV.VisibilityWithBoolAttribute("isLoopHurt", true)]
        public float AttackCD = 0.25f;
    }
    public LoopAtt loopAtt;
    float CurAttackCD = 0;
    protected Biont biont;

    public bool isCrit;

    public bool isStopAtt;

    public bool isAddForceToBoss;

    private float delayTime;
    #region 初始化

    private void Awake()
    {
        biont = GetComponentInParent<Biont>();

        // Each side targets the other: a player skill overlaps the enemy layer, and an enemy skill
        // overlaps the player layer.
        switch (selfType)
        {
            case SelfType.Player:
                attackTargetLayerMask = Data.self.enemyLayerMask;
                break;
            case SelfType.Enemy:
                attackTargetLayerMask = Data.self.playerLayerMask;
                break;
        }

        if (hitAC != null)
        {
            // With no hit clip, delayTime stays 0; it is used only when a clip exists.
            delayTime = hitAC.length;
        }
    }

    public float weaponAttackMultiple = 1;//武器的攻击力倍数，根据枪支的buff显示而已
    private void OnEnable()
    {
        switch (selfType)
        {
            case SelfType.Player:
            {
                // E.g. attackBase 100, attackAddWithLevel 10, level 5 and weapon attack 40 at
                // multiple 1 give 190. Strong makes it 285, and the new skin then gives 313, since
                // each multiplier truncates to int.
                attack = attackBase + attackAddWithLevel * (int)Data.self._savePlayers[Player.self.id].level
                    + (int)(Player.self.curWeaponAttack * weaponAttackMultiple);//这个是技能值

                if (Player.self.isBeStrong)
                {
                    attack = (int)(attack * 1.5f);
                }

                if (Player.self.isNewSkin)
                {
                    attack = (int)(attack * 1.1f);
                }
                break;
            }
            case SelfType.Enemy:
                attack = attackBase + attackAddWithLevel * Data.self.curEnemyLevelI;
                break;
        }
        // In loop mode the first hit lands after one full cooldown, not at once. Each later hit
        // comes on the frame after the countdown drops to zero or below.
        CurAttackCD = loopAtt.AttackCD;
        isCanPlayAudio = true;
    }

    #endregion

    bool isCanPlayAudio = true;//这个主要是控制播放音乐的时长

    private void Update()
    {
        if (!loopAtt.isLoopHurt)
        {
            if (!isStopAtt)
            {
                setEnemyHurt();
                // One-shot mode: the flag blocks further hits, and OnDisable clears it so the next
                // enable hits again.
                isStopAtt = true;
            }
        }
        else
        {
            if (CurAttackCD > 0)
            {
                CurAttackCD -= Tool.deltaTime;
            }
            else
            {
                CurAttackCD = loopAtt.AttackCD;
                setEnemyHurt();
            }
        }
    }

    private void OnDisable()
    {
        isStopAtt = false;
    }

    /// <summary>
    /// 对附近敌人造成伤害
    /// </summary>
    void setEnemyHurt()
    {
        //OverlapSphere就是在一个球体内的碰撞体  这个返回值是个物体  
        Collider[] colliders = Physics.OverlapSphere(biont.myTF.position, Distance, (int)attackTargetLayerMask);
        for (int i = 0; i < colliders.Length; i++)
        {
            float distanceZ;
            Vector3 forceV3;
            
            // Each collider on the target layer must carry a Biont on the same object.
            Vector3 targetV3 = colliders[i].GetComponent<Biont>().myTF.position; 
            
            distanceZ = targetV3.z - biont.myTF.position.z;//获取自身中点在震动范围内的偏移量
            // The push shrinks with z distance. E.g. Distance 4, maxForceZ 10, minForceZ 2 and a
            // target 1 unit ahead give t = 0.25 and a z force of 8, or -8 behind. Lerp clamps t,
            // so targets 4 or more units away get 2.
            forceV3 = new Vector3(0, ForceY, Mathf.Sign(distanceZ) * Mathf.Lerp(maxForceZ, minForceZ, Mathf.Abs(distanceZ) / Distance));

            if (attackType == AttackType.Front)
            {
                // An angle under 90 degrees means the target lies in the half-space in front of
                // the Biont's forward direction.
                if (Vector3.Angle(colliders[i].GetComponent<Biont>().myTF.position - biont.myTF.position, biont.myTF.forward) < 90)
                {
                    // In both branches the hurt type comes from the current player's selected
                    // weapon.
                    colliders[i].GetComponent<Biont>().SetReceiveAttack(Tool.GetAddRandom(attack), forceV3, isCrit, 
                        Player.self.weapons[(int)Data.self._savePlayers[Data.self.curPlayerI].weaponI].hurtType, debuff, isAddForceToBoss);
                    if (hitAC != null && isCanPlayAudio)
                    {
                        isCanPlayAudio = false;
                        Data.self.SetPlayEffectAC(hitAC);
                        UiMgr.Self.SetCoroutine(() =>
                        {
                            isCanPlayAudio = true;
                        }, delayTime * 0.7f, true);
                    }

                    // The screen shakes once for each target hit in front, so several targets in
                    // one pass shake it several times.
                    CameraMgr.self.shakeScreen();
                }
            }
            else
            {
                colliders[i].GetComponent<Biont>().SetReceiveAttack(Tool.GetAddRandom(attack), forceV3, isCrit, 
                    Player.self.weapons[(int)Data.self._savePlayers[Data.self.curPlayerI].weaponI].hurtType, debuff, isAddForceToBoss);
                if (hitAC != null && isCanPlayAudio)
                {
                    isCanPlayAudio = false;
                    Data.self.SetPlayEffectAC(hitAC);
                    UiMgr.Self.SetCoroutine(() =>
                    {
                        isCanPlayAudio = true;
                    }, delayTime * 0.7f, true);
                }
            }
        }
    }
}
