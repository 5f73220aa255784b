/*
 * Base for projectiles: holds which side fired the shot and derives the physics layer the shot may
 * damage.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public enum SelfType
    {
        Player,
        Enemy,
        Pet
    }
    protected Transform thisTF;
    public SelfType selfType = SelfType.Player;
    protected int attackTargetLayer;
    /// <summary>
    /// Player and pet shots target the enemy layer, and enemy shots target the player layer.
    /// </summary>
    protected void SetCheckTargetLayerMask()
    {
        if (selfType == SelfType.Player||selfType == SelfType.Pet)
        {
            attackTargetLayer = Data.self.enemyLayer;
        }
        else if(selfType == SelfType.Enemy)
        {
            attackTargetLayer = Data.self.playerLayer;
        }
    }
}
