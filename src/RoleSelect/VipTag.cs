/*
 * Each frame shows either the activated-VIP marker or the unlock marker, never both, according to
 * the saved VIP3 flag.
 */
using UnityEngine;

namespace RoleSelect
{
    public class VipTag : MonoBehaviour
    {


        //显示不同的vip状态（已激活、没激活[解锁按钮]）
        public Transform alreadyVip;
        public Transform noVip;


        // Update is called once per frame
        void Update()
        {
            if ((bool)Data.self.saveIsVip3)
            {//已激活vip

                alreadyVip.gameObject.SetActive(true);
                noVip.gameObject.SetActive(false);
            }
            else
            {
                alreadyVip.gameObject.SetActive(false);
                noVip.gameObject.SetActive(true);
            }
        }
    }
}
