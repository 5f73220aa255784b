/*
 * Shows at most one bag offer on the win panel. Before chapter 3 is passed, nothing shows. After
 * that, the XC bag shows if unbought, otherwise the XG bag if unbought. Both are hidden on each
 * enable, so a bought bag does not linger.
 */
using UnityEngine;

namespace WinPanel
{
    public class BagsCtl : MonoBehaviour
    {
        public Transform xcTF;
        public Transform xgTF;
        private void OnEnable()
        {
            xcTF.gameObject.SetActive(false);
            xgTF.gameObject.SetActive(false);
            if (Data.self.savePassChapterI < 3)
            {
                return;
            }
            ShowBags();
        }

        private void ShowBags()
        {
            if (!Data.self.saveXiangchengBag)
            {
                xcTF.gameObject.SetActive(true);
                // Returning here keeps XG hidden while XC is still unbought.
                return;
            }
            if (!Data.self.saveXiaoguoBag)
            {
                xgTF.gameObject.SetActive(true);
            }
        }
    }
}
