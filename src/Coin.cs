/*
 * Moves a pickup coin through three stages. CoinExplode tosses it along Z and upward with DOTween
 * and starts a wait. When WaitForMoveTm has passed, Update homes it toward the player's body
 * center. SetCoinMove starts homing at once unless that wait is running. Touching the player layer
 * awards 1 for silver or 3 for gold, plays the sound and hides the coin, and OnEnable clears the
 * flags so each activation starts idle.
 */
using UnityEngine;
using DG.Tweening;

//用於遊戲中控制獲得金幣後金幣的運動和消失
public class Coin : MonoBehaviour
{
    public CoinEnum _coinEnum;
    public enum CoinEnum //細分出金幣 或是 銀幣 獲得時 得到的數值也不同
    {
        GoldCoin,
        SilverCoin,
    }

    private Transform ThisTF;
    public AudioClip coinAC;
    public bool IsCanCoinMove; //金幣是否在運動
    public float ExplodeRadiusMin; //爆裂金幣時，金幣爆裂到最近距離
    public float ExplodeRadiusMax; //爆裂金幣時，金幣爆裂到最大距離
    public float ExplodeHighMin;
    public float ExplodeHighMax;
    public float WaitForMoveTm;
    /// <summary>
    /// Seconds since CoinExplode reset it to zero; Update compares it with WaitForMoveTm.
    /// </summary>
    private float tempWaitTm;
    [System.NonSerialized]
    public bool stayForMove;

    private void Awake()
    {
        ThisTF = transform;
    }

    private void OnEnable()
    {
        IsCanCoinMove = false;
        stayForMove = false;
        ThisTF.GetComponent<TrailRenderer>().enabled = false;
    }

    private void Update()
    {
        if (Player.self == null)
            return;

        if (IsCanCoinMove) //運動
        {
            // Steps at most 25 × Tool.deltaTime per frame, so the coin never overshoots the
            // target.
            ThisTF.position = Vector3.MoveTowards(ThisTF.position, Player.self.bodyCenterV3, 25 * Tool.deltaTime);
        }
        else if (stayForMove) //停止
        {
            // Checked before time is added, so with WaitForMoveTm 0 homing starts on the first
            // Update after CoinExplode.
            if (tempWaitTm >= WaitForMoveTm)
            {
                IsCanCoinMove = true;
                stayForMove = false;
            }
            tempWaitTm += Tool.deltaTime;
        }

        // Hides the coin once it is more than 10 units behind the player on Z, whatever stage it
        // is in.
        if (Player.self.myTF.position.z - 10 > ThisTF.position.z) //消失距離
        {
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // During the explode wait, touching the player collects nothing.
        if (stayForMove)
            return;

        if (other.gameObject.layer == Data.self.playerLayer)
        { //獲得金幣
            if (_coinEnum == CoinEnum.SilverCoin)
            {
                Player.self.SetAddCoin(1);
            }
            else if (_coinEnum == CoinEnum.GoldCoin)
            {
                Player.self.SetAddCoin(3);
            }

            Data.self.SetPlayEffectAC(coinAC, 0.8f);
            this.gameObject.SetActive(false);
        }
    }

    public void CoinExplode()
    {
        ThisTF.GetComponent<TrailRenderer>().enabled = true;

        int odd = UnityEngine.Random.Range(0, 100);
        float targetZ, hight;
        // A roll of 50–99 throws forward and 0–49 backward; at z 0 with radii 2 and 5, the targets
        // are 2..5 or -5..-2.
        if (odd >= 50)
        {
            targetZ = UnityEngine.Random.Range(ThisTF.position.z + ExplodeRadiusMin, ThisTF.position.z + ExplodeRadiusMax); //爆開金幣時的Z運動軸
        }
        else
        {
            targetZ = UnityEngine.Random.Range(ThisTF.position.z - ExplodeRadiusMin, ThisTF.position.z - ExplodeRadiusMax);
        }

        hight = UnityEngine.Random.Range(ExplodeHighMin, ExplodeHighMax);
        stayForMove = true;
        tempWaitTm = 0;
        // Both tweens take 0.5 s and run while Update counts the wait.
        ThisTF.DOMoveZ(targetZ, 0.5f);
        ThisTF.DOMoveY(ThisTF.position.y + hight, 0.5f);
    }

    public void SetCoinMove()
    {
        // Ignored during the explode wait, because Update starts homing by itself when that wait
        // ends.
        if (stayForMove)
            return;

        IsCanCoinMove = true;
    }
}
