/*
 * Drives the "get stronger" panel, which links to the role, weapon and pet upgrade screens. Every
 * frame, Update lights at most one hint marker, based on the current player's save data. Each
 * button logs a page jump, hides this panel and opens the matching screen. If the game-win panel
 * is still showing, the button instead runs StartGoBackCapter, which loads the "Clear" scene
 * before opening the target screen. OnEnable pushes a close callback onto UiMgr.Self.PanelAction,
 * and OnDisable pops the last entry.
 */
using UnityEngine;
using System.Collections;

namespace Strong
{
    public class StrongPanel : MonoBehaviour
    {
        /// <summary>
        /// Copied from Data.self.curPlayerI in goRoleUp before the role screen is shown.
        /// </summary>
        int curPlayerI;

        public Transform roleUP_tip;
        public Transform weaponUP_tip;
        public Transform petUP_tip;

        public GameObject role;
        public GameObject weapon;
        public GameObject pet;
        public GameObject close;

        void Awake()
        {
            EventTriggerListener.Get(role).SetEventHandle(EnumTouchEventType.OnClick, goRoleUp);
            EventTriggerListener.Get(weapon).SetEventHandle(EnumTouchEventType.OnClick, goWeaponUp);
            EventTriggerListener.Get(pet).SetEventHandle(EnumTouchEventType.OnClick, goPetUp);
            EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, closeStrongTF);
        }

        void OnEnable()
        {
            UiMgr.Self.PanelAction.Add(() => { closeStrongTF(this.gameObject, null); });
        }

        /// <summary>
        /// All three hints are reset first and then checked in priority order: role, then weapon,
        /// then pet. Each match exits early, so only one hint can be lit. For example, a role below
        /// RoleMaxlevel hides the weapon and pet hints even when those could also be upgraded.
        /// </summary>
        void Update()
        {
            roleUP_tip.gameObject.SetActive(false);
            weaponUP_tip.gameObject.SetActive(false);
            petUP_tip.gameObject.SetActive(false);
            if (Data.self._savePlayers[Data.self.curPlayerI].level < UiMgr.Self.PlayerProperty[Data.self.curPlayerI].RoleMaxlevel)
            {
                roleUP_tip.gameObject.SetActive(true);
                return;
            }
            else
            {
                roleUP_tip.gameObject.SetActive(false);
            }

            // A weapon counts as upgradable only if it is owned and its level is from 1 to 4.
            for(int i=0;i< Data.self._savePlayers[Data.self.curPlayerI].saveWeapons.Length; i++)
            {
                // Index 0 is never considered for the weapon hint.
                if(i==0)continue;

                if(Data.self._savePlayers[Data.self.curPlayerI].saveWeapons[i].weaponLevel > 0 && 
                    Data.self._savePlayers[Data.self.curPlayerI].saveWeapons[i].isHave &&
                    Data.self._savePlayers[Data.self.curPlayerI].saveWeapons[i].weaponLevel < 5)
                {
                    weaponUP_tip.gameObject.SetActive(true);
                    return;
                }
            }

            // Pets at level 0 are skipped. Every other pet is compared with the maxLevel at the
            // same index in UiMgr.Self.upPetCost, so the two arrays must line up by index.
            for(int i = 0; i < Data.self.savePetLevels.Length; i++)
            {
                if(Data.self.savePetLevels[i] > 0 && Data.self.savePetLevels[i] < UiMgr.Self.upPetCost[i].maxLevel)
                {
                    petUP_tip.gameObject.SetActive(true);
                    break;
                }
            }
        }

        /// <summary>
        /// Pops whatever entry was pushed last, which assumes this panel's callback is still at the
        /// end of the list. The count check keeps an empty list from throwing.
        /// </summary>
        void OnDisable()
        {
            if (UiMgr.Self.PanelAction.Count > 0)
            {
                UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
            }
        }

        void goRoleUp(GameObject _listener, object _args, params object[] _params)
        {
            curPlayerI = Data.self.curPlayerI;

            // From the win screen, the scene has to be cleared before a selection screen can open,
            // so the coroutine handles the transition instead.
            if (UiMgr.Self.GameWinPanelTF.gameObject.activeSelf)
            {
                StartCoroutine(StartGoBackCapter(goType.RoleUp));
                return;
            }

            // Type 2 page-jump log: it records this panel as the origin, the role screen as the
            // target, and the user id in remark.
            PageLog log = new PageLog();
            log.type = 2;
            log.OriPage = "我要变强";
            log.GoalPage = "角色选择";
            log.remark = UiMgr.Self.uId;
            Logment.self.setPageGoto(log);

            gameObject.SetActive(false);
            UiMgr.Self.roleSelectPanel.gameObject.SetActive(true);
            UiMgr.Self.roleSelectPanel.movePlayer.ShowRole(curPlayerI);
        }

        void goWeaponUp(GameObject _listener, object _args, params object[] _params)
        {
            if (UiMgr.Self.GameWinPanelTF.gameObject.activeSelf)
            {
                StartCoroutine(StartGoBackCapter(goType.WeaponUp));
                return;
            }

            PageLog log = new PageLog();
            log.type = 2;
            log.OriPage = "我要变强";
            log.GoalPage = "武器选择";
            log.remark = UiMgr.Self.uId;
            Logment.self.setPageGoto(log);

            gameObject.SetActive(false);
            UiMgr.Self.weaponSelectPanel.gameObject.SetActive(true);
            UiMgr.Self.weaponSelectPanel.moveWeapon.ShowWeapon((int)Data.self._savePlayers[Data.self.curPlayerI].weaponI);
        }

        private int HaveBuyAnyWeapon()
        {
            curPlayerI = Data.self.curPlayerI;
            for (int i = 3; i > 0; i--)
            {
                if (Data.self._savePlayers[curPlayerI].saveWeapons[(int)Data.self._savePlayers[curPlayerI].weaponI].isHave)
                {
                    return i;
                }
            }
            return 0;
        }

        void goPetUp(GameObject _listener, object _args, params object[] _params)
        {
            if (UiMgr.Self.GameWinPanelTF.gameObject.activeSelf)
            {
                StartCoroutine(StartGoBackCapter(goType.petUp));
                return;
            }

            PageLog log = new PageLog();
            log.type = 2;
            log.OriPage = "我要变强";
            log.GoalPage = "宠物选择";
            log.remark = UiMgr.Self.uId;
            Logment.self.setPageGoto(log);

            gameObject.SetActive(false);
            UiMgr.Self.petSelectPanel.OpenPetSelectPanel(null);
            // A negative saved pet index falls back to showing avatar 0.
            UiMgr.Self.petSelectPanel.midPetCtl.showAvatar((int)Data.self.savePetI >= 0 ? (int)Data.self.savePetI : 0);
        }

        /// <summary>
        /// Marks the game as over and hides both object pools before loading. This keeps gameplay
        /// objects from lingering behind the selection screen.
        /// </summary>
        IEnumerator StartGoBackCapter(goType gt)
        {
            Data.self.isGameOver = true;
            Data.self.objectPool.SetHideAll();
            Data.self.uiPool.SetHideAll();
            UiMgr.Self.loadPanel.gameObject.SetActive(true);
            // Waits for the "Clear" scene load to finish. Only after that are the panels switched.
            // Unlike the direct path, this path opens the target screen with a plain
            // SetActive(true), without logging or calling ShowRole, ShowWeapon or
            // OpenPetSelectPanel.
            Coroutine LoadCoroutine = StartCoroutine(UiMgr.Self.loadPanel.StartLoadScene("Clear"));
            yield return LoadCoroutine;

            gameObject.SetActive(false);
            UiMgr.Self.GameWinPanelTF.gameObject.SetActive(false);

            switch (gt)
            {
                case goType.RoleUp:
                    UiMgr.Self.roleSelectPanel.gameObject.SetActive(true);
                    break;
                case goType.WeaponUp:
                    UiMgr.Self.weaponSelectPanel.gameObject.SetActive(true);
                    break;
                case goType.petUp:
                    UiMgr.Self.petSelectPanel.gameObject.SetActive(true);
                    break;
            }
            // Switches back to the UI background music after leaving gameplay.
            Data.self.SetPlayBgAC(UiMgr.Self.uiBgAudioClip);
        }

        void closeStrongTF(GameObject _listener, object _args, params object[] _params)
        {
            gameObject.SetActive(false);
        }

        public enum goType
        {
            RoleUp,
            WeaponUp,
            petUp
        }
    }
}
