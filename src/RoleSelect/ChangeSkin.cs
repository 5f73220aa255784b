/*
 * Drives the skin switch button on the role select screen. Update polls the current player index,
 * level and skin-purchase flag, and reruns SetShow when any of them differs from the copy stored
 * by GetValue. SetShow hides the button for player index 3 and for players not yet owned.
 * Otherwise it chooses the texture, animator, effect and wing badge from isCurNew and isBuySkin. A
 * tap logs a page jump when isCurNew is off, then asks the role panel to switch skins.
 */
using UnityEngine;
using UnityEngine.UI;
namespace RoleSelect
{
    public class ChangeSkin : MonoBehaviour
    {
        public RawImage changeBtn;
        public Texture[] skins;
        public Texture normal;
        public RawImage sendWing;
        public Transform texiao;
        /// <summary>
        /// Cached copies of the watched save values, used by Update to detect changes; GetValue
        /// refreshes them.
        /// </summary>
        private int curPlayerI;
        private int curPlayerLevel;
        private bool isBuySkin = false;


        void Awake()
        {
            EventTriggerListener.Get(changeBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, Change);
        }

        void Change(GameObject _listener, object _args, params object[] _params)
        {
            if (!Data.self.isCurNew)
            {
                // Page log type 2 goes from the classic skin page to a skin page chosen by player
                // index 0 to 2; any other index leaves GoalPage unset.
                var pl = new PageLog();
                pl.type = 2;
                pl.OriPage = "经典皮肤";
                if (Data.self.curPlayerI == 0)
                {
                    pl.GoalPage = "天子剑皮肤";
                }
                else if (Data.self.curPlayerI == 1)
                {
                    pl.GoalPage = "青龙魂皮肤";
                }
                else if (Data.self.curPlayerI == 2)
                {
                    pl.GoalPage = "黑武神皮肤";
                }
                pl.remark = UiMgr.Self.uId;
                Logment.self.setPageGoto(pl);
            }
            
            // SetShow runs after the switch, so the button reflects whatever state ChangeSkin
            // leaves.
            UiMgr.Self.roleSelectPanel.movePlayer.ChangeSkin();
            SetShow();
        }

        void OnEnable()
        {
            SetShow();
        }

        void Update()
        {
            if (curPlayerI != Data.self.curPlayerI || curPlayerLevel != Data.self._savePlayers[Data.self.curPlayerI].level || isBuySkin != Data.self._savePlayers[Data.self.curPlayerI].isBuySkin)
            {
                SetShow();
            }
        }

        void GetValue()
        {
            curPlayerI = Data.self.curPlayerI;
            curPlayerLevel = Data.self._savePlayers[curPlayerI].level;
            isBuySkin = Data.self._savePlayers[curPlayerI].isBuySkin;
        }

        //设置显示
        void SetShow()
        {
            // The cached values are refreshed first, so Update stops firing until the save data
            // changes again.
            GetValue();

            if (curPlayerI == 3) //灵动足不显示
            {
                ShowSendWing(false);
                changeBtn.gameObject.SetActive(false);
                texiao.gameObject.SetActive(false);
                return;
            }
            // A level of 0 or below means the player does not own the character, so the button,
            // wing and effect are all hidden.
            if (Data.self._savePlayers[curPlayerI].level <= 0)   //没有获得，不用显示
            {
                ShowSendWing(false);
                changeBtn.gameObject.SetActive(false);
                texiao.gameObject.SetActive(false);
                return;
            }
            else
            {
                changeBtn.gameObject.SetActive(true);
            }

            if (!Data.self._savePlayers[curPlayerI].isBuySkin)
            {
                if (Data.self.isCurNew)
                {
                    // skins is indexed by player index, so it needs entries for indices 0 to 2.
                    changeBtn.texture = skins[curPlayerI];
                    ShowSendWing(true);
                    GetComponent<Animator>().enabled = true;
                    texiao.gameObject.SetActive(true);
                }
                else
                {
                    // With isCurNew off, the button shows the normal texture at 0.8 scale with its
                    // animation and effect off.
                    changeBtn.texture = normal;
                    ShowSendWing(false);
                    GetComponent<Animator>().enabled = false;
                    changeBtn.rectTransform.localScale = Vector3.one * 0.8f;
                    texiao.gameObject.SetActive(false);
                }
            }
            else
            {
                // Once the skin is bought, the wing badge stays hidden, whichever texture is
                // shown.
                ShowSendWing(false);
                if (Data.self.isCurNew)
                {
                    changeBtn.texture = skins[curPlayerI];
                    GetComponent<Animator>().enabled = true;
                    texiao.gameObject.SetActive(true);
                }
                else
                {
                    changeBtn.texture = normal;
                    GetComponent<Animator>().enabled = false;
                    changeBtn.rectTransform.localScale = Vector3.one * 0.8f;
                    texiao.gameObject.SetActive(false);
                }
            }
        }

        void ShowSendWing(bool isShow)
        {
            sendWing.gameObject.SetActive(isShow);
        }
    }
}
