/*
 * Shows gift-pack badges on the role and weapon select screens according to which packs the save
 * data marks as not yet bought. Every refresh hides all badges first and shows nothing until
 * savePassChapterI reaches 2. The two pack badges are shown independently, each tied to whether
 * its own panel is open. The remaining three badges are checked in order, and at most one of them
 * is shown.
 */
using UnityEngine;

namespace RoleSelect
{
    public class BagsCtl : MonoBehaviour
    {
        public Transform VipTF;
        public Transform MaoTF;
        public Transform XcTF;
        public Transform XgTF;
        public Transform SgTF;
        public Transform WgTF;
        public Transform CzTF;
        public Transform ThTF;

        void OnEnable()
        {
            // The badges are refreshed each time the object is enabled; other code can also call
            // SetBagShow directly.
            SetBagShow();
        }

        public void SetBagShow()
        {
            int num = 0;

            // Hiding everything first makes each call rebuild the badges from the current state,
            // rather than adding to what was shown before.
            HideAll();

            if (Data.self.savePassChapterI < 2)
                return;

            if (!Data.self.saveSuperbigBag && UiMgr.Self.roleSelectPanel.gameObject.activeSelf)
            {
                if (SgTF)
                {
                    SgTF.gameObject.SetActive(true);
                }
            }

            if (!Data.self.saveWeaponBag && UiMgr.Self.weaponSelectPanel.gameObject.activeSelf)
            {
                if (WgTF)
                {
                    WgTF.gameObject.SetActive(true);
                }
            }

            if (!Data.self.saveYiMao && UiMgr.Self.roleSelectPanel.gameObject.activeSelf)
            {
                num++;
                if (MaoTF)
                {
                    MaoTF.gameObject.SetActive(true);
                }
                // num is always 1 here, so the first badge that matches ends the method; only one
                // of the Mao, Th and Cz badges ever shows, in that order of priority.
                if (num >= 1)
                {
                    return;
                }
            }

            if (!Data.self.saveBuyThLib && UiMgr.Self.roleSelectPanel.gameObject.activeSelf)
            {
                num++;
                if (ThTF)
                {
                    ThTF.gameObject.SetActive(true);
                }
                if (num >= 1)
                {
                    return;
                }
            }

            if (!Data.self.saveBuyCzLib && UiMgr.Self.roleSelectPanel.gameObject.activeSelf)
            {
                num++;
                if (CzTF)
                {
                    CzTF.gameObject.SetActive(true);
                }
                if (num >= 1)
                {
                    return;
                }
            }
        }

        void HideAll()
        {
            // Each field is checked for null so that a badge left unassigned in the scene is
            // skipped. VipTF, XcTF and XgTF are only ever hidden here.
            if (VipTF)
            {
                VipTF.gameObject.SetActive(false);
            }
            if (MaoTF)
            {
                MaoTF.gameObject.SetActive(false);
            }
            if (XcTF)
            {
                XcTF.gameObject.SetActive(false);
            }
            if (XgTF)
            {
                XgTF.gameObject.SetActive(false);
            }
            if (SgTF)
            {
                SgTF.gameObject.SetActive(false);
            }
            if (WgTF)
            {
                WgTF.gameObject.SetActive(false);
            }
            if (ThTF)
            {
                ThTF.gameObject.SetActive(false);
            }
            if (CzTF)
            {
                CzTF.gameObject.SetActive(false);
            }
        }
    }
}
