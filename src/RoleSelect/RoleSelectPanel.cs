/*
 * Controls the role-select screen as a whole. Awake wires its buttons and copies the pop-up and
 * paid-offer switches into UiMgr.Self, either forced or from AldeniaManager, and turns pop-ups off
 * without internet. OnEnable pushes a log position and a back action onto UiMgr's stacks, starts
 * the tutorial check and shows gifts, the VIP award, the skin toggle and ads by chapter. OnDisable
 * pops those entries and fixes up Data.self.curPlayerI. GoNext routes the next step by context:
 * back to the fight, chapter select, the weapon panel, a skin purchase prompt or a role offer.
 * Purchase results feed back into MovePlayer.ShowRole to refresh the shown model.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;


namespace RoleSelect
{
    public class RoleSelectPanel : MonoBehaviour
    {
        /// <summary>
        /// The carousel whose ShowRole refreshes the model after purchases and whose PlayerIEnter
        /// is restored on leaving a fight.
        /// </summary>
        public MovePlayer movePlayer;
        public int[] PlayerItemId;
        public Transform WeaponUnlock;
        public Transform PetBtn;
        private bool IsCheckTeach;
        public AudioClip GreatAudioClip;
        public AudioClip NextAudioClip;
        public Transform cameraTF;
        public BagsCtl bagsCtl;
        public Transform pet_tipTF;
        public UpgradeBtn upgradeBtn;
        //玩家使用啥等级的果宝刷新他死后继续原价买的sdkid  
        public int[] player_sdkId;
        //玩家刷新继续购买进化皮肤的价格  
        public int[] skinPrice;
        //进化皮肤itemID  
        public int[] skinItemId;
        public GameObject next;
        public GameObject back;
        public ChangeSkin changeSkin;
        public property pro;
        public GameObject adObj;
        public GameObject bottleDsc, tongGao, tongGaoBack;
        void Awake()
        {
            EventTriggerListener.Get(next).SetEventHandle(EnumTouchEventType.OnClick, GoNext);
            EventTriggerListener.Get(back).SetEventHandle(EnumTouchEventType.OnClick, Back);
            EventTriggerListener.Get(adObj).SetEventHandle(EnumTouchEventType.OnClick, ShowAD);
            EventTriggerListener.Get(bottleDsc).SetEventHandle(EnumTouchEventType.OnClick, ClickBottleDsc);
            EventTriggerListener.Get(tongGaoBack).SetEventHandle(EnumTouchEventType.OnClick, ExitBottleDsc);

            IsCheckTeach = false;

            // When this channel check passes, every pop-up and paid-offer switch is forced to the
            // restricted setting. Otherwise the switches copy the AldeniaManager configuration.
            if(AldeniaManager.self.JudgeChannel())
             {
                UiMgr.Self.IsSecondSure = true;
                UiMgr.Self.IsCanPopUp = false;
                UiMgr.Self.IsCanBuyPlayerGift = false;
                UiMgr.Self.isShowBagsInWin = false;
                UiMgr.Self.isShowBuyAfterUse = false;
                UiMgr.Self.isShowRMBAfterDead = false;
                UiMgr.Self.isShowLimitInWin = false;
                UiMgr.Self.isShowLimitInWeapon = false;
                UiMgr.Self.isShowWGFirstBuy = false;
                UiMgr.Self.isShowWeaponTeach = false;
                UiMgr.Self.isShowBtnInWin = false;
                UiMgr.Self.isRoleShowSgPanal = false;
                UiMgr.Self.isShowPetBag = false;
                UiMgr.Self.isShowWeaponBag = false;
                UiMgr.Self.isLevelShowSgPanal = false;
                UiMgr.Self.isShowSmallPriceBag = false;
                UiMgr.Self.isStringentPrice = true;
            }
            else
            {
                UiMgr.Self.IsCanPopUp = AldeniaManager.self.IsCanPopUp;
                UiMgr.Self.IsSecondSure = AldeniaManager.self.IsSecondSure;
                UiMgr.Self.IsCanBuyPlayerGift = AldeniaManager.self.IsPlayerGift;
                UiMgr.Self.isShowBagsInWin = AldeniaManager.self.IsShowInGame;
                UiMgr.Self.isShowBuyAfterUse = AldeniaManager.self.IsShowInGame;
                UiMgr.Self.isShowRMBAfterDead = AldeniaManager.self.IsShowInGame;
                UiMgr.Self.isShowLimitInWin = true;
                UiMgr.Self.isShowLimitInWeapon = true;
                UiMgr.Self.isShowWGFirstBuy = true;
                UiMgr.Self.isShowWeaponTeach = true;
                UiMgr.Self.isShowBtnInWin = true;
                UiMgr.Self.isRoleShowSgPanal = AldeniaManager.self.IsRoleShowSgPanal;
                UiMgr.Self.isShowPetBag = AldeniaManager.self.IsShowPetBag;
                UiMgr.Self.isShowWeaponBag = AldeniaManager.self.IsShowWeaponBag;
                UiMgr.Self.isLevelShowSgPanal = AldeniaManager.self.IsLevelShowSgPanal;
                UiMgr.Self.isShowSmallPriceBag = AldeniaManager.self.isShowSmallPriceBag;
                UiMgr.Self.isStringentPrice = AldeniaManager.self.IsStringentPrice;
            }
           

            // The seven-day check runs from chapter 1 onward, except at chapter 2.
            if (Data.self.savePassChapterI >= 1 && Data.self.savePassChapterI != 2)
            {
                UiMgr.Self.seven.JudegShowSeven();
            }

            // Runs after the switches are assigned, so no internet always wins over both branches.
            if (!Payment.self.GetIsHavaInternet())
            {
                UiMgr.Self.IsCanPopUp = false;
            }
        }

        void Update()
        {
            // Refreshes the pet tip on every frame while the panel is active.
            Data.self.showPetTip(pet_tipTF);
        }
        void OnEnable()
        {
            {
                // Pushed on every enable and popped by OnDisable, keeping UiPos and PanelAction
                // balanced across repeated opens.
                UiMgr.Self.UiPos.Add(LogUiPos.selectRole);
                UiMgr.Self.PanelAction.Add(() => Back(base.gameObject, null));
                // The tutorial check is handed to a coroutine helper, not run inline.
                Tool.SetCoroutine(this, () => GameTech());

                if (Data.self.saveIsWeaponUnlock)
                {
                    WeaponUnlock.gameObject.SetActive(true);
                }
                else
                {
                    WeaponUnlock.gameObject.SetActive(false);
                }
                //7天礼包显示分三步  

                if (Data.self.savePassChapterI >= 1 &&
                    !UiMgr.Self.gamePanel.gameObject.activeSelf &&
                    !UiMgr.Self.seven.gameObject.activeSelf && Data.self.savePassChapterI != 2)
                {
                    UiMgr.Self.doubleGift.ShowFreeBag0();
                }
                UiMgr.Self.ShowGift(true);
                UiMgr.Self.sgPanel.beShowSg = false;
                ShowVipAward();
                //新手流程中的关卡隐藏皮肤功能面板  
                if (Data.self.savePassChapterI < 1)
                {
                    changeSkin.gameObject.SetActive(false);
                }
                else
                {
                    changeSkin.gameObject.SetActive(true);
                }

                //第3关之后 选人界面 开始显示插屏 即插第4关  


                if (Data.self.savePassChapterI > 3)
                {
                    ADMgr.ShowThirdAdView(ADPos.选人界面X);
                }

                // The ad button is shown only when the video check returns true.
                adObj.SetActive(ADMgr.GetCanShowDomobVideo());

                if (tongGao)
                {
                    tongGao.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Grants at most one award per day number: requires chapter 1 or later, VIP3, no fight in
        /// progress, not chapter 4, and a stored day different from today's DayOfYear.
        /// </summary>
        public void ShowVipAward()
        {
            if (Data.self.savePassChapterI >= 1)
            {
                if (Data.self.saveIsVip3 && !UiMgr.Self.gamePanel.gameObject.activeSelf && Data.self.savePassChapterI != 4)
                {
                    if (Data.self.saveGotVipAwardDay != System.DateTime.Now.DayOfYear)
                    {
                        // The flag is saved before showLoadReward so the grant happens only once,
                        // through that method.
                        Data.self.isVipReward = true;
                        Data.self.SetSaveData();
                        UiMgr.Self.roleSelectPanel.showLoadReward();
                    }
                }
            }
        }
        void OnDisable()
        {
            Data.self.speakAS.Stop();
            // Pops the entries pushed in OnEnable; the count checks keep an empty list from
            // throwing.
            if (UiMgr.Self.UiPos.Count > 0)
            {
                UiMgr.Self.UiPos.RemoveAt(UiMgr.Self.UiPos.Count - 1);
            }
            if (UiMgr.Self.PanelAction.Count > 0)
            {
                UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
            }

            if (UiMgr.Self.gamePanel.gameObject.activeSelf || UiMgr.Self.GameWinPanelTF.gameObject.activeSelf || UiMgr.Self.CapterPanelTF.gameObject.activeSelf)
            {
                PetBtn.gameObject.SetActive(true);
            }
            //兼容性  
            if (Data.self._savePlayers[Data.self.curPlayerI].level <= 0 && Data.self.savePassChapterI >= 1)
            {
                Data.self.curPlayerI = GetMaxHavaPlayer();
            }

            if (Data.self.savePassChapterI == 2 && Data.self._savePlayers[3].level <= 0)
            {
                Data.self.curPlayerI = 3;
            }

            //战斗中返回选人  
            if (UiMgr.Self.gamePanel.gameObject.activeSelf)
            {
                Data.self.curPlayerI = movePlayer.PlayerIEnter;
            }

            if (UiMgr.Self.gamePanel.gameObject.activeSelf && Player.self != null)
            {
                // Keeps the saved skin flag in step with the live player when returning to a
                // fight.
                Data.self.isCurNew = Player.self.isNewSkin;
            }
        }

        /// <summary>
        /// Checks indices 3 down to 1 for an owned role; index 0 is the fallback and isn't checked.
        /// </summary>
        private int GetMaxHavaPlayer()
        {
            for (int i = 3; i > 0; i--)
            {
                if (Data.self._savePlayers[i].level > 0)
                {
                    return i;
                }
            }
            return 0;
        }
        /// <summary>
        /// The first three branches are exclusive and depend on chapter. The dead-return check
        /// after them runs on its own, at most once per panel instance, since IsCheckTeach is
        /// cleared only in Awake.
        /// </summary>
        private void GameTech()
        {
            if (Data.self.savePassChapterI < 0)
            {
                Data.self.SetPlaySpeakAC(NextAudioClip);
                UiMgr.Self.teachPanel.SetStartTeach(TeachPanel.TeachEnum.Start);
            }
            //第一关之前选人教学  
            else if (Data.self.savePassChapterI < 1)
            {
                //先升级  
                if (!Data.self.saveIsPlayerUp)
                {
                    UiMgr.Self.teachPanel.SetStartTeach(TeachPanel.TeachEnum.PlayerUp);
                }
                else if (!UiMgr.Self.gamePanel.gameObject.activeSelf)
                {
                    Data.self.SetPlaySpeakAC(UiMgr.Self.SelectRoleAudioClip);
                    UiMgr.Self.teachPanel.SetStartTeach(TeachPanel.TeachEnum.SecondCapter);
                }
            }
            else if (Data.self.savePassChapterI == 2 && !UiMgr.Self.gamePanel.gameObject.activeSelf && Data.self._savePlayers[3].level <= 0)
            {
                //教火星车刀  
                Data.self.SetPlaySpeakAC(UiMgr.Self.SelectRoleAudioClip);
                UiMgr.Self.teachPanel.SetStartTeach(TeachPanel.TeachEnum.TeachMars);
            }
            //死亡返回界面时  
            if (!IsCheckTeach && UiMgr.Self.teachPanel.curTeachEnum == TeachPanel.TeachEnum.Dead)
            {
                IsCheckTeach = true;
                Data.self.SetPlaySpeakAC(UiMgr.Self.BeforeUpgradeAudioClip);
                UiMgr.Self.teachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.Dead);
            }
        }
        /// <summary>
        ///  下一步  
        /// </summary>
        void GoNext(GameObject _listener, object _args, params object[] _params)
        {
            Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[0]);
            // Read before any branch so the owned-role test below uses the role shown when the
            // button was pressed.
            int curPlayerLevel = Data.self._savePlayers[Data.self.curPlayerI].level;
            //死亡回该界面  
            if (UiMgr.Self.gamePanel.gameObject.activeSelf)
            {
                if (UiMgr.Self.teachPanel.isTeaching && UiMgr.Self.teachPanel.curTeachEnum == TeachPanel.TeachEnum.Dead)
                {
                    UiMgr.Self.teachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.Dead);
                }
                base.gameObject.SetActive(false);
            }
            //胜利后这下一个 
            else if (UiMgr.Self.CapterPanelTF.gameObject.activeSelf || UiMgr.Self.GameWinPanelTF.gameObject.activeSelf)
            {
                base.gameObject.SetActive(false);
            }
            //第一个界面点击章节选人  
            else if (Data.self.savePassChapterI < 0)
            {
                base.gameObject.SetActive(false);
                UiMgr.Self.CapterPanelTF.capterTF.SelectChapter(base.gameObject, null, 0);
            }
            //第1关默认赋值天子剑  
            else if (Data.self.savePassChapterI == 0)
            {
                base.gameObject.SetActive(false);
                // Chapter 0 gives role 1 weapon 1 and saves before chapter selection.
                Data.self._savePlayers[1].weaponI = 1;
                Data.self.SetSaveData();
                UiMgr.Self.CapterPanelTF.capterTF.goSelectChapter();
            }
            //第二关赋值青峰剑  
            else if (Data.self.savePassChapterI == 2 && Data.self._savePlayers[3].level <= 0)
            {
                base.gameObject.SetActive(false);
                // At chapter 2 with role 3 unowned, role 3 is given weapon 3 before chapter
                // selection.
                Data.self._savePlayers[3].weaponI = 3;
                Data.self.SetSaveData();
                UiMgr.Self.CapterPanelTF.capterTF.goSelectChapter();
            }
            //已购买  
            else if (curPlayerLevel > 0)
            {
                //到武器选择界面  
                //角色进化皮肤  
                if (Data.self.isCurNew && !Data.self._savePlayers[Data.self.curPlayerI].isBuySkin && Data.self.curPlayerI < 3)
                {
                    int price = skinPrice[Data.self.curPlayerI];
                    string roleName = string.Empty;
                    if (Data.self.curPlayerI == 0)
                    {
                        roleName = "天子剑";
                    }
                    else if (Data.self.curPlayerI == 1)
                    {
                        roleName = "青龙魂";
                    }
                    else if (Data.self.curPlayerI == 2)
                    {
                        roleName = "黑武神";
                    }
                    // Builds the prompt from the role's name and its skinPrice entry.
                    string msg = roleName + "进化未购买，是否花费" + price + "钻石购买？";
                    string lMsg = price + "钻石购买";
                    UiMgr.Self.tipMessage.showTips(msg, lMsg, () =>
                    {
                        upgradeBtn.BuySkin(base.gameObject, null);
                    }, () =>
                    {
                        PageLog pageLog = new PageLog();
                        pageLog.type = 2;
                        pageLog.OriPage = "选人界面";
                        pageLog.GoalPage = "武器选择界面";
                        pageLog.remark = UiMgr.Self.uId;
                        Logment.self.setPageGoto(pageLog);

                        Data.self.isCurNew = false;
                        upgradeBtn.SetBtnShow();
                        base.gameObject.SetActive(false);
                        UiMgr.Self.weaponSelectPanel.gameObject.SetActive(true);
                    });
                }
                else
                {
                    PageLog pageLog = new PageLog();
                    pageLog.type = 2;
                    pageLog.OriPage = "选人界面";
                    pageLog.GoalPage = "武器选择界面";
                    pageLog.remark = UiMgr.Self.uId;
                    Logment.self.setPageGoto(pageLog);
                    base.gameObject.SetActive(false);
                    UiMgr.Self.weaponSelectPanel.gameObject.SetActive(true);
                }
            }
            //未购买  
            //判断 ：是否可弹出  
            else if (UiMgr.Self.IsCanBuyPlayerGift)
            {
                if (Data.self.curPlayerI == 1)
                {
                    UiMgr.Self.xcPanel.OpenPanel(false);
                }
                else if (Data.self.curPlayerI == 2)
                {
                    UiMgr.Self.xgPanel.OpenPanel(false);
                }
                else if (Data.self.curPlayerI == 3)
                {
                    PageLog pageLog = new PageLog();
                    pageLog.type = 2;
                    if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf)
                    {
                        pageLog.OriPage = "选人界面";
                    }
                    pageLog.GoalPage = "果宝战神合成界面";
                    pageLog.remark = UiMgr.Self.uId;
                    Logment.self.setPageGoto(pageLog);
                    UiMgr.Self.gbPanel.gameObject.SetActive(true);
                }
            }
            else
            {
                // With buying off, the player is told the role isn't bought and the carousel
                // returns to role 0.
                UiMgr.Self.panelShowTips.ShowWordTips("当前角色未购买！");
                UiMgr.Self.roleSelectPanel.movePlayer.ShowRole(0);
            }
        }

        /// <summary>
        /// Returns the highest owned index among 0 to 2, or 0 when none of them is owned.
        /// </summary>
        private int GetBestPlayer()
        {
            for (int i = 2; i >= 0; i--)
            {
                if (Data.self._savePlayers[i].level >= 1)
                {
                    return i;
                }
            }
            return 0;
        }
        /// <summary>
        /// 购买
        /// </summary>
        /// <param name="sdkid"></param>
        void Buy(int sdkid)
        {
            Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[1]);
            // The payment callback runs only on success; it updates the save and logs the charge.
            Payment.self.SetBuy(sdkid, () =>
            {
                DataProcess();  //购买后保存  
                ChargeLog chargeLog = new ChargeLog(sdkid, 0);
                Logment.self.setCharge(chargeLog);
            });
        }
        /// <summary>
        /// Role 1 and 2 each get a level of at least 1, two kill-count additions and a purchase
        /// sound. Any other index, 0 included, is handled as role 3: level and weapon slot 1 are
        /// unlocked and a reward animation plays.
        /// </summary>
        void DataProcess()
        {
            if (Data.self.curPlayerI == 1)
            {
                if (Data.self._savePlayers[1].level <= 0)
                {
                    Data.self._savePlayers[1].level = 1;
                }
                //击杀数全部加上xc击杀数  
                Data.self.addSP(Data.Temp_SP.XC);
                Data.self.addSP(Data.Temp_SP.CM);
                UiMgr.Self.PlayBuyAudio(1);
            }
            else if (Data.self.curPlayerI == 2)
            {
                if (Data.self._savePlayers[2].level <= 0)
                {
                    Data.self._savePlayers[2].level = 1;
                }
                //击杀数全部加上xg击杀数  
                Data.self.addSP(Data.Temp_SP.XG);
                Data.self.addSP(Data.Temp_SP.PT);
                UiMgr.Self.PlayBuyAudio(2);
            }
            else
            {
                if (Data.self._savePlayers[3].level <= 0)
                {
                    Data.self._savePlayers[3].level = 1;
                }
                Data.self._savePlayers[3].saveWeapons[1].isHave = true;
                UiMgr.Self.roleSelectPanel.showAniHT();
            }
            // Saved before refreshing so the carousel reads the updated ownership.
            Data.self.SetSaveData();
            // Role 3 is refreshed by showAniHT's callback once its animation ends, not here.
            if (Data.self.curPlayerI < 3)
            {
                UiMgr.Self.roleSelectPanel.movePlayer.ShowRole(Data.self.curPlayerI, false);
            }
        }
        /// <summary>
        /// 返回  
        /// </summary>
        void Back(GameObject _listener, object _args, params object[] _params)
        {
            Data.self.SetPlayEffectAC(UiMgr.Self.uiBackBtnAudioClip);
            // Advances the dead-return tutorial on every back press, whatever the context.
            UiMgr.Self.teachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.Dead);
            //死亡返回界面 或者胜利之后返回界面  
            if (UiMgr.Self.gamePanel.gameObject.activeSelf || UiMgr.Self.CapterPanelTF.gameObject.activeSelf || UiMgr.Self.GameWinPanelTF.gameObject.activeSelf)
            {
                base.gameObject.SetActive(false);
            }
            //主界面返回  
            else
            {
                base.gameObject.SetActive(false);
                UiMgr.Self.startPanel.gameObject.SetActive(true);
            }
        }
        public void showLoadReward()
        {
            // The flag guard makes repeated calls grant the 50 diamonds only once per ShowVipAward
            // trigger.
            if (!Data.self.isVipReward)
            {
                return;
            }
            Data.self.isVipReward = false;
            // Stores today's day number so ShowVipAward skips the award for the rest of the day.
            Data.self.saveGotVipAwardDay = System.DateTime.Now.DayOfYear;
            Data.self.saveDiamond += 50;
            Data.self.SetSaveData();
            UiMgr.Self.gamerewardPanel.setRewardItem(GameRewardPanel.Temp_reward.ZS);
            UiMgr.Self.gamerewardPanel.setText("钻石X50");
            UiMgr.Self.gamerewardPanel.gameObject.SetActive(true);
        }
       
        public void showAniHT()
        {
            // The callback re-shows the current role without audio after the reward animation
            // finishes.
            UiMgr.Self.gamerewardPanel.showGBHTAni(() =>
            {
                UiMgr.Self.roleSelectPanel.movePlayer.ShowRole(Data.self.curPlayerI, false);
            });
            UiMgr.Self.gamerewardPanel.gameObject.SetActive(true);
        }
        void ShowAD(GameObject _listener, object _args, params object[] _params)
        {
            // Ten diamonds are added and saved only from the video's completion callback.
            ADMgr.ShowVideo(-1, () =>
            {
                Data.self.saveDiamond += 10;
                Data.self.SetSaveData();
            }, null);
        }
        void ClickBottleDsc(GameObject _listener, object _args, params object[] _params)
        {
            // Unity's object check skips the toggle when the notice object isn't assigned or was
            // destroyed.
            if (tongGao)
            {
                tongGao.SetActive(true);
            }
        }
        void ExitBottleDsc(GameObject _listener, object _args, params object[] _params)
        {
            if (tongGao)
            {
                tongGao.SetActive(false);
            }
        }
    }
}
