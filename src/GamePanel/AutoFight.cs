/*
 * Drives the auto-fight toggle on the game panel, shown only once savePassChapterI reaches 2 and
 * only in Attack mode. Update polls the panel's game mode and, on each change, shows or hides the
 * controls and syncs them with UiMgr.Self.IsAutoFight. A click toggles that flag for VIP 3 players
 * and opens the VIP panel for others. SetAutoFight copies the flag to the player and the three
 * visuals.
 */
using UnityEngine;

namespace GamePanel
{
    public class AutoFight : MonoBehaviour
    {
        public Transform Tip;
        public Transform ChildrenTF;

        public Transform NotFight;
        public Transform AlreadyFight;
        public GameObject notAuto;
        public GameObject alreadyAuto;

        GameMode OldGameMode = GameMode.Fly;


        private void Awake()
        {
            EventTriggerListener.Get(notAuto).SetEventHandle(EnumTouchEventType.OnClick, SetAutoFightBtn);
            EventTriggerListener.Get(alreadyAuto).SetEventHandle(EnumTouchEventType.OnClick, SetAutoFightBtn);
        }
        private void OnEnable()
        {
            // Fly acts as a sentinel so the first Update after enabling compares against it and
            // refreshes visibility for the current mode; Fly itself brings no change there, so the
            // children are shown here only in Attack mode.
            OldGameMode = GameMode.Fly;
            if (Data.self.savePassChapterI >= 2 && UiMgr.Self.gamePanel.TemGameMode == GameMode.Attack)
                ChildrenTF.gameObject.SetActive(true);
            else
                ChildrenTF.gameObject.SetActive(false);

            // Tip comes back on the first Update when the mode is Attack, because SetAutoFight
            // then runs.
            Tip.gameObject.SetActive(false);
        }

        private void Update()
        {
            SetShowAutoFight();
        }

        void SetShowAutoFight()
        {
            // Below chapter 2 visibility is never updated, so the controls stay hidden as OnEnable
            // left them.
            if (Data.self.savePassChapterI < 2) return;

            if (OldGameMode != UiMgr.Self.gamePanel.TemGameMode)
            {
                OldGameMode = UiMgr.Self.gamePanel.TemGameMode;
                if (OldGameMode == GameMode.Attack)
                {
                    ChildrenTF.gameObject.SetActive(true);
                    SetAutoFight();
                }
                else
                {
                    ChildrenTF.gameObject.SetActive(false);
                }
            }
        }


        void SetAutoFightBtn(GameObject _listener, System.Object _args, params object[] _params)
        {

            if (Data.self.saveIsVip3)
            {
                if (!UiMgr.Self.IsAutoFight)
                {
                    UiMgr.Self.IsAutoFight = true;
                    Player.self.isAutoAttack = true;
                    Tip.gameObject.SetActive(true);
                }
                else
                {
                    UiMgr.Self.IsAutoFight = false;
                    Player.self.isAutoAttack = false;
                    Tip.gameObject.SetActive(false);
                }
                SetAutoFight();
            }
            else
            {
                // Non-VIP clicks leave IsAutoFight unchanged; the button only opens the VIP panel
                // and calls the three gamePanel setters.
                UiMgr.Self.vipPanel.openPanel(false);

                UiMgr.Self.gamePanel.SetJoySticMove();
                UiMgr.Self.gamePanel.SetRunAttackMove();
                UiMgr.Self.gamePanel.SetAttackMove();
            }
        }

        void SetAutoFight()
        {
            // Expects Player.self to exist whenever this runs, both from Update on a switch to
            // Attack and from a VIP click.
            Player.self.isAutoAttack = UiMgr.Self.IsAutoFight;

            Tip.gameObject.SetActive(UiMgr.Self.IsAutoFight);
            NotFight.gameObject.SetActive(!UiMgr.Self.IsAutoFight);
            AlreadyFight.gameObject.SetActive(UiMgr.Self.IsAutoFight);
        }
    }
}
