/*
 * Removes this object once the player is more than distance ahead along z, destroying or
 * deactivating it per isDestory. For example, player z 25, object z 10 and distance 10 give 15 >
 * 10.
 */
using UnityEngine;

public class CheckWithPlayer : MonoBehaviour
{

    public float distance = 10f;

    public bool isDestory = true;//是否是销毁,否则是屏蔽

    void Update()
    {
        if (Player.self != null)
        {
            float playerZ = Player.self.myTF.position.z;
            if (playerZ - transform.position.z > distance)
            {
                //销毁
                if (isDestory) Destroy(gameObject);
                else gameObject.SetActive(false);
            }
        }
    }

}
