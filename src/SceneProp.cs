/*
 * Damages the player on trigger contact by an amount picked from the current enemy level. It can
 * then destroy itself with an effect and a sound. SetDead runs the same destruction without
 * dealing damage. Destruction uses Destroy rather than the pool and targets destroyTF's object
 * when that is set.
 */
using UnityEngine;
using KV;

public class SceneProp : MonoBehaviour
{
    private int curAttack;
    public int[] attackWithLevels = new int[5];
    public bool isTriggerDestroy;
    public GameObject destroyEffectObj;
    public AudioClip destroyAC;
    public Transform destroyTF;

    private Transform thisTF;
    private void Awake()
    {
        thisTF = transform;
    }
    void Start()
    {
        // curEnemyLevelI must be a valid index into attackWithLevels, which holds five entries
        // unless changed in the inspector.
        curAttack = attackWithLevels[Data.self.curEnemyLevelI];
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.layer == Data.self.playerLayer)
        {
            // A player with isZhanShen takes no damage, but the prop is still destroyed when
            // isTriggerDestroy is set.
            if (!other.GetComponent<Player>().isZhanShen)
            {
                other.GetComponent<Player>().SetReceiveAttack(curAttack, Vector3.zero);
            }
            if (isTriggerDestroy)
            {
                if (destroyEffectObj != null)
                {
                    Data.self.objectPool.SetSpawn(destroyEffectObj, thisTF.position, Quaternion.identity);
                }
                if (destroyAC != null)
                {
                    Data.self.SetPlayEffectAC(destroyAC);
                }
                Destroy(destroyTF == null ? gameObject : destroyTF.gameObject);
            }
        }
    }
    public void SetDead()
    {
        if (destroyEffectObj != null)
        {
            Data.self.objectPool.SetSpawn(destroyEffectObj, thisTF.position, Quaternion.identity);
        }
        if (destroyAC != null)
        {
            Data.self.SetPlayEffectAC(destroyAC);
        }
        Destroy(destroyTF == null ? gameObject : destroyTF.gameObject);
    }
}
