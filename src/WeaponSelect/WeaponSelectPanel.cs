/*
 * Runs the weapon selection panel: its next, close and ad buttons, the pet tip, and which
 * thumbnail row is shown. OnEnable pushes a position and a back action onto UiMgr.UiPos and
 * PanelAction, and OnDisable pops the last of each, so the two must stay paired. Next proceeds
 * only when the equipped weapon is usable: index 0, owned, or on temporary use. On disable, an
 * unusable equipped weapon is replaced by the highest usable one and saved.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using WinPanel;

namespace WeaponSelect
{
    public class WeaponSelectPanel : MonoBehaviour
    {
        [System.Serializable]
        public class WeaponPrice
        {
            public int[] Price;
        }
        public WeaponPrice[] weaponPrices;
        [System.Serializable]
        public class RoleWeaponPrefab
        {
            public Transform[] WeaponPrefabs;
        }
        public RoleWeaponPrefab[] weaponPrefab;
        public int[] WeaponSdkId;
        [System.Serializable]
        public class WeaponItemId
        {
            public int[] ItemId;
        }
        public WeaponItemId[] weaponItemIds;
        public WeaponInfo weaponInfo;
        public BtnCtl btnCtl;
        public MoveWeapon moveWeapon;
        [System.NonSerialized]
        public bool DestoryParticle = false;
        public Transform PetBtn;
        private int curPlayerI;
        private int curWeaponI;
        public AudioClip FlyAudio;
        public AudioClip SelectWeaponAudio;
        public RoleSelect.BagsCtl bagsCtl;
        public Transform weaponImgClick;
        public Transform weaponImgClickZs;
        public Transform lrBtn;
        public Transform pet_tipTF;

        public GameObject next;
        public GameObject close;
        public GameObject adObj;

        private void Awake()
        {
            EventTriggerListener.Get(next).SetEventHandle(EnumTouchEventType.OnClick, GoCapter);
            EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Back);
            EventTriggerListener.Get(adObj).SetEventHandle(EnumTouchEventType.OnClick, ShowAD);

            // Checked only in Awake, once the weapon tutorial is done and limit display is on. The
            // timed diamond offer shows when weapon 2 is neither owned nor in temporary use. For
            // player 0 this needs chapter 5 reached; for player 1, chapter 1.
            if (Data.self.saveIsTeachWeaponSelect && UiMgr.Self.isShowLimitInWeapon)
            {
                curPlayerI = Data.self.curPlayerI;
                if (curPlayerI == 0)
                {
                    if (Data.self.savePassChapterI >= 5 && !Data.self._savePlayers[curPlayerI].saveWeapons[2].isTempUse && !Data.self._savePlayers[curPlayerI].saveWeapons[2].isHave)
                    {
                        UiMgr.Self.timeLimit.ShowDiamond();
                    }
                }
                else if (curPlayerI == 1 && Data.self.savePassChapterI >= 1 && !Data.self._savePlayers[curPlayerI].saveWeapons[2].isTempUse && !Data.self._savePlayers[curPlayerI].saveWeapons[2].isHave)
                {
                    UiMgr.Self.timeLimit.ShowDiamond();
                }
            }
        }
        void Start()
        {
        }
        private void Update()
        {
            Data.self.showPetTip(pet_tipTF);
        }
        void GoCapter(GameObject _listener, object _args, params object[] _params)
        {
            curPlayerI = Data.self.curPlayerI;
            curWeaponI = Data.self._savePlayers[curPlayerI].weaponI;

            Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[2]);
            // Weapon 0 always counts as usable; any other weapon needs isHave or isTempUse.
            if (curWeaponI == 0 || Data.self._savePlayers[curPlayerI].saveWeapons[curWeaponI].isHave
                                        || Data.self._savePlayers[curPlayerI].saveWeapons[curWeaponI].isTempUse)
            {
                //===============数据统计===============
                PageLog gt = new PageLog();
                gt.type = 2;
                gt.OriPage = "武器选择界面";
                gt.GoalPage = "选关界面";
                gt.remark = UiMgr.Self.uId;
                Logment.self.setPageGoto(gt);
                //===============数据统计===============
                UiMgr.Self.weaponSelectPanel.gameObject.SetActive(false);
                // Chapter select opens only if neither the chapter panel nor deadTop is already
                // active.
                if (!UiMgr.Self.CapterPanelTF.gameObject.activeSelf && !UiMgr.Self.deadTop.gameObject.activeSelf)
                {
                    UiMgr.Self.CapterPanelTF.capterTF.goSelectChapter();
                }
            }
            else
            {
                UiMgr.Self.panelShowTips.ShowWordTips("当前武器未购买！");
                // For an unbought weapon, a tip is shown and weapon 0 is shown in its place.
                UiMgr.Self.weaponSelectPanel.moveWeapon.ShowWeapon(0);
            }
        }
        /// <summary>
        /// Scans from weapon 3 down and returns the highest weapon owned or in temporary use. If
        /// weapons 0 and 2 are owned, it returns 2. It falls back to 0, which GoCapter treats as
        /// always usable. Needs at least four saved weapons.
        /// </summary>
        private int GetMaxHavaWeapon()
        {
            for (int i = 3; i >= 0; i--)
            {
                if (Data.self._savePlayers[Data.self.curPlayerI].saveWeapons[i].isHave || Data.self._savePlayers[Data.self.curPlayerI].saveWeapons[i].isTempUse)
                {
                    return i;
                }
            }
            return 0;
        }
        private void OnEnable()
        {
            DestoryParticle = false;

            // Pushed here and popped in OnDisable. The PanelAction entry lets a back action close
            // this panel through Back.
            UiMgr.Self.UiPos.Add(LogUiPos.weaponUp);
            UiMgr.Self.PanelAction.Add(() =>
            {
                Back(this.gameObject, null);
            });
            // Player 3 uses the weaponImgClickZs row instead of the regular one.
            weaponImgClick.gameObject.SetActive(Data.self.curPlayerI >= 3 ? false : true);
            weaponImgClickZs.gameObject.SetActive(Data.self.curPlayerI == 3);
            // The gift shows only when the time limit offer is not already up and the tutorial is
            // done.
            if (!UiMgr.Self.timeLimit.gameObject.activeSelf && Data.self.saveIsTeachWeaponSelect)
            {
                UiMgr.Self.ShowGift(true);
            }
            ADMgr.ShowThirdAdView(ADPos.武器界面X);
            // The ad button is visible only when a video can be shown.
            adObj.SetActive(ADMgr.GetCanShowDomobVideo());
        }
        private void OnDisable()
        {
            // The count checks skip the pop when a stack is already empty.
            if (UiMgr.Self.UiPos.Count >= 1)
            {
                UiMgr.Self.UiPos.RemoveAt(UiMgr.Self.UiPos.Count - 1);
            }
            if (UiMgr.Self.PanelAction.Count >= 1)
            {
                UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
            }
            // Leaving with an unbought, non-temporary weapon equipped switches to the best usable
            // one and saves, so the choice saved on leaving is usable.
            if (Data.self._savePlayers[Data.self.curPlayerI].weaponI > 0 && !Data.self._savePlayers[Data.self.curPlayerI].saveWeapons[Data.self._savePlayers[Data.self.curPlayerI].weaponI].isHave
                && !Data.self._savePlayers[Data.self.curPlayerI].saveWeapons[Data.self._savePlayers[Data.self.curPlayerI].weaponI].isTempUse)
            {
                Data.self._savePlayers[Data.self.curPlayerI].weaponI = GetMaxHavaWeapon();
                Data.self.SetSaveData();
            }
            if (UiMgr.Self.gamePanel.gameObject.activeSelf || UiMgr.Self.GameWinPanelTF.gameObject.activeSelf || UiMgr.Self.CapterPanelTF.gameObject.activeSelf)
            {
                PetBtn.gameObject.SetActive(true);
            }
            weaponImgClick.gameObject.SetActive(false);
            weaponImgClickZs.gameObject.SetActive(false);
        }
        void Back(GameObject _listener, object _args, params object[] _params)
        {
            Data.self.SetPlayEffectAC(UiMgr.Self.uiBackBtnAudioClip);
            this.gameObject.SetActive(false);
            // Role select reopens only when none of the chapter panel, deadTop or the game fail
            // screen is showing.
            if (!UiMgr.Self.CapterPanelTF.gameObject.activeSelf && !UiMgr.Self.deadTop.gameObject.activeSelf && !UiMgr.Self.gamePanel.gameFail.gameObject.activeSelf)
            {
                UiMgr.Self.roleSelectPanel.gameObject.SetActive(true);
            }
        }

        void ShowAD(GameObject _listener, object _args, params object[] _params)
        {
            // The completion callback adds 10 diamonds and saves; null is passed as the third
            // argument.
            ADMgr.ShowVideo(-2, () =>
            {
                Data.self.saveDiamond += 10;
                Data.self.SetSaveData();
            }, null);
        }
    }
}
