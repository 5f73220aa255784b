/*
 * A one-shot trigger for colliders on Data.self.playerLayer. On entry it applies isEnable to the
 * effect chosen by _effectEnum: a DoMove or DoRotate component or the Rigidbody gravity on
 * effectTarget, or the player's IsDisControl flag.
 */
using UnityEngine;

public class TriggerEffect : MonoBehaviour
{
    public enum EffectEnum
    {
        Move, Rotate, UseGravity, PlayerDisControl
    }

    public GameObject effectTarget;
    public EffectEnum _effectEnum;
    public bool isEnable = true;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.playerLayer)
        {
            //设置待激活物体的功能开启
            switch (_effectEnum)
            {
                case EffectEnum.Move:
                    effectTarget.GetComponent<DoMove>().enabled = isEnable;
                    break;
                case EffectEnum.Rotate:
                    effectTarget.GetComponent<DoRotate>().enabled = isEnable;
                    break;
                case EffectEnum.UseGravity:
                    effectTarget.GetComponent<Rigidbody>().useGravity = isEnable;
                    break;
                case EffectEnum.PlayerDisControl:
                    Player.self.IsDisControl = isEnable;
                    break;
                default:
                    break;
            }
            // The trigger destroys itself after any player-layer entry, whichever effect ran, so
            // it fires at most once.
            Destroy(gameObject);
        }
       
    }
}
