/*
 * Base class for enemies, adding per-level HP and coin drops and death effect settings to Biont.
 * On death, SetSpawnCoin spawns the current level's coin count from the object pool at the body
 * center and makes each coin explode outward.
 */
using UnityEngine;

//敌人的父类：等级血量、死亡特效数据、死亡掉落金币
public class Enemy : Biont
{
    [System.Serializable]
    public class Level
    {
        public int maxHp;
        public int coinNum = 1; //死亡掉落金币数
    }

    [System.Serializable]
    public class Dead
    {
        public int EffectNum;
        public float EffectCD;
        public int effectRange;
        public GameObject EffectObj;
        public Transform effectPointTF;
        public AudioClip effectAC;
        public AudioClip[] speakACs = new AudioClip[0];
    }

    [System.NonSerialized]
    public int curLevel; //当前等级（_Levels的索引）
    public Level[] _Levels;
    public Dead _Dead = new Dead();

    /// <summary>
    /// 死亡掉落金币：从对象池生成并炸开，之后飞向主角
    /// </summary>
    public void SetSpawnCoin()
    {
        // curLevel must be a valid index into _Levels. A coinNum of 0 spawns no coins.
        for (int i = 0; i < _Levels[curLevel].coinNum; i++)
        {
            Data.self.objectPool.SetSpawn(Data.self.GoldCoinObj, bodyCenterV3).GetComponent<Coin>().CoinExplode();
        }
    }
}
