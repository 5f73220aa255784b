/*
 * Runs the chapter-selection strip. Awake collects one button per child of capterRTF, labels each
 * with its number and routes clicks to SelectChapter with that index. Each OnEnable repaints dots,
 * stars, rings and boss portraits from the saved passed-chapter index and star counts. The next
 * chapter is then either opened at once or unlocked with an animation: Update steps
 * showProgressBtn, which starts showChapterBtn, which ends in addBtnLight. Each frame adjustBgPos
 * moves the background in step with the strip's scroll. Selecting a chapter enters it directly
 * early on; later it goes through strength spending, with coin or diamond purchases to cover a
 * shortfall before goIntoLevel.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

namespace CapterPanel
{
    public class Capter : MonoBehaviour
    {
        public RectTransform BgRTF;
        public RectTransform capterRTF;//选关背景
        public RectTransform capterFaRTF;
        public Transform capterBtnLight;//选关按钮--呼吸灯
        /// <summary>
        /// Progress child of the next chapter whose dots showProgressBtn fills one at a time;
        /// assigned only when the unlock animation is started.
        /// </summary>
        private Transform ShowProgressTF;//显示进度条
        /// <summary>
        /// capBtn of the chapter after the last passed one; OnDisable resets its scale and kills
        /// its tweens.
        /// </summary>
        private Transform ShowChapterBtnTF;//显示章节开启按钮
        private Transform showBossTF;
        private Button[] capter;//章节按钮
        public Sprite circle;//圆圈
        public Sprite[] stars;//星星
        public Sprite[] capterSprite;//章节按钮环
        public Transform fingerTipTF;
        public Transform fingerTF;

        private Image[] numIma;

        /// <summary>
        /// Index of the next progress dot to reveal; OnDisable resets it to 0 so a later animation
        /// starts from the first dot.
        /// </summary>
        private int showProgressNum;
        /// <summary>
        /// Time.time of the last revealed dot (or of the animation start), compared against
        /// showIntervalTime.
        /// </summary>
        private float intervalShowTime;//时间间隔
        public float showIntervalTime = 0.3f;//显示间隔时间
        public float lightIntervalTime = 0.1f;//显示灯间隔时间
        /// <summary>
        /// While true, Update calls showProgressBtn every frame; showProgressBtn clears it when all
        /// dots are shown.
        /// </summary>
        private bool showProgress;
        private bool showChapBtn;
        /// <summary>
        /// Element 0 is the strength added by ConsumeDiamond and element 1 the diamond price it
        /// charges; the whole array is also handed to the strength confirm dialog.
        /// </summary>
        private int[] DiamondStrength = new int[] { 10, 20 };//体力10 钻石20
        /// <summary>
        /// Captured in Start as the baselines that adjustBgPos measures scroll against.
        /// </summary>
        private float initBgV3;//选关背景初始位置
        private float initCapV3;//选关初始位置
        [NonSerialized]
        public int selectLevel;
        public AudioClip ClickAudioClip;
        void Awake()
        {
            // Child i of capterRTF becomes capter[i]; adjustCapterRTFPosition indexes this array
            // by chapter, so child order must match chapter order.
            capter = new Button[capterRTF.childCount];
            for (int i = 0; i < capter.Length; i++)
            {
                var temp = capterRTF.GetChild(i);
                Button btn = temp.GetComponentInChildren<Button>();

                // Each button needs a "Num" child whose children are the digit Images filled by
                // SetImageNumber.
                var num = btn.transform.FindChild("Num");//改变数字图片
                numIma = new Image[num.childCount];
                for (int j = 0; j < num.childCount; j++)
                {
                    numIma[j] = num.GetChild(j).GetComponent<Image>();
                }
                // Labels are one-based: child 0 shows 1, child 4 shows 5.
                UiMgr.Self.SetImageNumber(i + 1, numIma, UiMgr.NumSpriteEnum.Red);

                capter[i] = btn;
                // Copying i into a fresh local gives each handler its own index, which arrives in
                // SelectChapter as _params[0].
                int current = i;
                EventTriggerListener.Get(capter[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, SelectChapter, current);
            }

        }
        private void Start()
        {
            // Start runs after Awake and the first OnEnable but before the first Update, so
            // adjustBgPos sees these baselines from its first call.
            initBgV3 = BgRTF.anchoredPosition3D.x;
            initCapV3 = capterRTF.anchoredPosition3D.x;
        }
        void Update()
        {
            if (showProgress)
            {
                showProgressBtn();
            }
            adjustBgPos();

        }
        void OnEnable()
        {
            fingerTipTF.gameObject.SetActive(false);
            capterBtnLight.gameObject.SetActive(false);
            // Chapters 0..current inclusive are repainted as passed; with current -1 the loop body
            // never runs.
            int current = (int)Data.self.savePassChapterI;
            for (int i = 0; i <= current; i++)
            {
                Transform star = capterRTF.GetChild(i).FindChild("Star");
                Transform progress = capterRTF.GetChild(i).FindChild("Progress");
                Transform capBtn = capterRTF.GetChild(i).FindChild("capBtn");
                // The Progress child is optional; chapters without it skip the dot repaint.
                if (progress)
                {
                    for (int k = 0; k < progress.childCount; k++)
                    {
                        Transform temp = progress.GetChild(k);
                        temp.GetComponent<Image>().sprite = circle;
                    }
                }

                if (ChapterMgr.self.mainChapters[i].isBoss)
                {
                    capBtn.GetComponent<Image>().sprite = capterSprite[1];
                    Transform bossTemp = capBtn.FindChild("boss");
                    bossTemp.GetComponent<RawImage>().color=new Color(255f,255f,255f,255f);
                    bossTemp.FindChild("Image").gameObject.SetActive(false);
                }
                else
                {
                    capBtn.GetComponent<Image>().sprite = capterSprite[0];
                }
                capBtn.GetComponent<Button>().enabled = true;
                if (capBtn.GetComponent<Animator>())
                {
                    capBtn.GetComponent<Animator>().enabled = true;
                }   
                // Stops any scale loop left on the button by an earlier addBtnLight.
                capBtn.DOKill();

                for (int j = 0; j < star.childCount; j++)
                {
                    Image tempSpr = star.GetChild(j).GetComponent<Image>();
                    // saveMissions[i] is the star count for chapter i: with 2 earned and three
                    // star slots, slots 0 and 1 get stars[1] and slot 2 gets stars[0].
                    if (j < Data.self.saveMissions[i])
                    {
                        tempSpr.sprite = stars[1];
                    }
                    else
                    {
                        tempSpr.sprite = stars[0];
                    }
                }
            }

            // Every chapter after the last passed one gets a dark boss portrait with its lock
            // image shown; the block below may then reopen chapter current+1.
            for (int i = current + 1; i < Data.self.saveMissions.Length; i++)
            {
                Transform capBtn = capterRTF.GetChild(i).FindChild("capBtn");
                if (ChapterMgr.self.mainChapters[i].isBoss)
                {
                    Transform bossTemp = capBtn.FindChild("boss");
                    bossTemp.GetComponent<RawImage>().color = new Color(0f, 0f, 0f, 255f);
                    bossTemp.FindChild("Image").gameObject.SetActive(true);
                }
            }


            // Runs only when a next chapter exists: with 10 chapters, current 9 skips it, and
            // current -1 also skips it.
            if (current >= 0 && current < Data.self.saveMissions.Length - 1)//当前设置下个章节的进度条为未激活 星星为空
            {
                Transform next = capterRTF.GetChild(current + 1).FindChild("Progress");
                Transform showChapterTF = capterRTF.GetChild(current + 1).FindChild("capBtn");
                ShowChapterBtnTF = showChapterTF;
                showBossTF = ShowChapterBtnTF.FindChild("boss");

                // The unlock animation plays only when the save flag is set and at least chapter 1
                // is passed; the flag is cleared and saved at once so it plays a single time.
                // Otherwise the next chapter is shown open immediately.
                if (Data.self.saveIsShowNewChapter && current > 0)
                {
                    ShowProgressTF = next;
                    showProgress = true;
                    intervalShowTime = Time.time;
                    Data.self.saveIsShowNewChapter = false;
                    Data.self.SetSaveData();
                }
                else
                {
                    if (showBossTF)
                    {
                        showBossTF.GetComponent<RawImage>().color = new Color(255f, 255f, 255f, 255f);
                        showBossTF.FindChild("Image").gameObject.SetActive(false);
                    }
                    for (int k = 0; k < next.childCount; k++)
                    {
                        Transform temp = next.GetChild(k);
                        temp.GetComponent<Image>().sprite = circle;
                    }

                    if (ChapterMgr.self.mainChapters[current + 1].isBoss)
                    {
                        showChapterTF.GetComponent<Image>().sprite = capterSprite[1];
                    }
                    else
                    {
                        showChapterTF.GetComponent<Image>().sprite = capterSprite[0];
                    }
                    showChapterTF.GetComponent<Button>().enabled = true;
                    addBtnLight();
                }
            }

            // During the tutorial, plays the click voice and advances to the next teaching step.
            if (UiMgr.Self.teachPanel.isTeaching)
            {
                Data.self.SetPlaySpeakAC(ClickAudioClip);
                UiMgr.Self.teachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.SecondCapter);//开启选关提示
            }
        }
        /// <summary>
        /// 按钮开启动画
        /// </summary>
        private void addBtnLight()
        {
            // The Animator is disabled so it cannot override the DOTween scale.
            if (ShowChapterBtnTF.GetComponent<Animator>())
            {
                ShowChapterBtnTF.GetComponent<Animator>().enabled = false;
            }
            // Infinite yoyo between the current scale and 1.2, each leg lasting six light
            // intervals (0.6 s with the default 0.1).
            ShowChapterBtnTF.DOScale(Vector3.one * 1.2f, lightIntervalTime * 6f).SetLoops(-1, LoopType.Yoyo);
            ShowChapterBtnTF.GetComponent<Button>().enabled = true;

            capterBtnLight.gameObject.SetActive(true);
            // Moving the light into the button's parent at the button's sibling index puts it just
            // before the button, so it draws underneath it; the -60 z offset keeps it in place.
            capterBtnLight.SetParent(ShowChapterBtnTF.parent, false);
            capterBtnLight.SetSiblingIndex(ShowChapterBtnTF.GetSiblingIndex());
            capterBtnLight.localPosition = ShowChapterBtnTF.localPosition + new Vector3(0f, 0f,-60f);
        }
        /// <summary>
        /// 显示章节进度条
        /// </summary>
        private void showProgressBtn()
        {
            // At most one dot is revealed per call, and only after showIntervalTime has passed
            // since the last: four dots at 0.3 s take about 1.2 s.
            if (showProgressNum < ShowProgressTF.childCount)
            {
                if (Time.time > intervalShowTime + showIntervalTime)
                {
                    ShowProgressTF.GetChild(showProgressNum).GetComponent<Image>().sprite = circle;
                    // Two yoyo loops make one pulse up to 1.5 and back.
                    ShowProgressTF.GetChild(showProgressNum).transform.DOScale(Vector3.one * 1.5f, lightIntervalTime).SetLoops(2, LoopType.Yoyo);
                    showProgressNum++;
                    intervalShowTime = Time.time;
                }
            }
            else
            {
                // Clearing showProgress stops Update calling here; the coroutine then reveals the
                // button, and the finger hint is placed on it unless the passed index is exactly
                // 2.
                showProgress = false;
                StartCoroutine(showChapterBtn());
                if ((int)Data.self.savePassChapterI != 2)
                {
                    fingerTipTF.gameObject.SetActive(true);
                    fingerTipTF.SetParent(ShowChapterBtnTF.parent, false);
                    fingerTF.transform.localScale = new Vector3(0.6f,0.6f,0.6f);
                    fingerTF.DOScale(new Vector3(0.7f, 0.7f, 0.7f),0.2f).SetLoops(-1,LoopType.Yoyo);
                    fingerTipTF.transform.localPosition = ShowChapterBtnTF.transform.localPosition;
                }
                else
                {
                    fingerTipTF.gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// 显示章节开启按钮
        /// </summary>
        /// <returns></returns>
   
        IEnumerator showChapterBtn()
        {
            // savePassChapterI+1 is the same chapter OnEnable chose for ShowChapterBtnTF, so the
            // sprite and boss data match that button.
            yield return new WaitForSeconds(showIntervalTime);
            if (ChapterMgr.self.mainChapters[(int)Data.self.savePassChapterI+1].isBoss)
            {
                ShowChapterBtnTF.GetComponent<Image>().sprite = capterSprite[1];
                if (showBossTF)
                {
                    showBossTF.FindChild("Image").gameObject.SetActive(false);
                showBossTF.GetComponent<RawImage>().color = new Color(255f, 255f, 255f, 255f);
                    // The boss's unlock clip plays only if one is assigned.
                    if (ChapterMgr.self.mainChapters[(int)Data.self.savePassChapterI + 1].bossLockClip)
                    {
                        Data.self.SetPlaySpeakAC(ChapterMgr.self.mainChapters[(int)Data.self.savePassChapterI + 1].bossLockClip);
                    }
                }
            }
            else
            {
                ShowChapterBtnTF.GetComponent<Image>().sprite = capterSprite[0];
            }
            if (ShowChapterBtnTF.GetComponent<Animator>())
            {
                ShowChapterBtnTF.GetComponent<Animator>().enabled = false;
            }            
            // One pulse to 1.5; the wait covers both of its legs so addBtnLight's endless loop
            // starts only after it.
            ShowChapterBtnTF.DOScale(Vector3.one * 1.5f, lightIntervalTime).SetLoops(2, LoopType.Yoyo);
            yield return new WaitForSeconds(lightIntervalTime * 2f);
            addBtnLight();

        }

        private void adjustBgPos()//调整selectBg的位置
        {
            // Screen width in units of a 540-high canvas: 1920x1080 gives 960.
            float tempX = Screen.width * 540f / Screen.height;
            float t, x;
            // t is the fraction of the strip's scrollable width moved from its start, and x is the
            // same fraction of the background's spare width. Strip 2960 wide, background 1460,
            // visible 960, strip moved -1000: t = -0.5 and x = initBgV3 - 250.
            t = (capterRTF.anchoredPosition.x - initCapV3) / (capterRTF.sizeDelta.x - tempX);
            x = initBgV3 + (BgRTF.sizeDelta.x - tempX) * t;
            // The position is written only while x lies strictly between -(spare width) and 0; at
            // the ends the background keeps its last position.
            if (x < 0)
            {
                if (x > -(BgRTF.sizeDelta.x - tempX))
                {
                    // x is scaled by coefficient and y is kept.
                    BgRTF.anchoredPosition3D = new Vector2(x * coefficient, BgRTF.anchoredPosition.y);
                }
            }


        }
        /// <summary>
        /// Inspector multiplier applied to the background offset computed in adjustBgPos.
        /// </summary>
        public float coefficient;
        /// <summary>
        /// Opens the panel and scrolls to the chapter after the last passed one, clamped to the
        /// last chapter when all are passed.
        /// </summary>
        public void goSelectChapter()
        {
            UiMgr.Self.CapterPanelTF.gameObject.SetActive(true);
            if ((int)Data.self.savePassChapterI + 1 < Data.self.saveMissions.Length)
            {
                adjustCapterRTFPosition((int)Data.self.savePassChapterI + 1);
            }
            else
            {
                adjustCapterRTFPosition(Data.self.saveMissions.Length - 1);
            }
            if (UiMgr.Self.teachPanel.isTeaching)
            {
                Data.self.SetPlaySpeakAC(ClickAudioClip);
                UiMgr.Self.teachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.TeachMars);
            }
        }
        /// <summary>
        /// Starting from the next chapter (clamped to the last), searches backwards for the nearest
        /// boss: with 5 passed and bosses at 4 and 8, it checks 6, 5, 4 and picks 4. If none is
        /// found, the passed index itself is used.
        /// </summary>
        public void goBossChapter()
        {
            UiMgr.Self.CapterPanelTF.gameObject.SetActive(true);
            int current = (int)Data.self.savePassChapterI;
            int temp=(current + 1) >= Data.self.saveMissions.Length ? Data.self.saveMissions.Length - 1 : current + 1;
            for (int i = temp; i >= 0; i--)//判断之前的
            {
                if (ChapterMgr.self.mainChapters[i].isBoss)
                {
                    current = i;
                     break;
                }
            }
            adjustCapterRTFPosition(current);
            SelectChapter(gameObject,null,current);
        }

        /// <summary>
        /// Chapters 0 and 1 are already on screen, so no scroll is applied.
        /// </summary>
        private void adjustCapterRTFPosition(int chapterI )
        {
            if (chapterI<2)//特殊处理
            {
                return;
            }
            // The button's screen position minus the screen centre, converted to 540-high canvas
            // units, is how far the strip must move to centre it: at 1080 high, a button at x 1460
            // on a 1920-wide screen gives 500 px, 250 units, and the strip moves 250 left.
            Vector3 capterV3 = UiMgr.Self.UICamera.WorldToScreenPoint(capter[chapterI].transform.position);
            float v3X = capterV3.x - Screen.width * 0.5f;
            float x = 540f / Screen.height * v3X;
            capterRTF.anchoredPosition3D += Vector3.left * x;
            adjustBgPos();
        }
        /// <summary>
        /// _params[0] must be a boxed int chapter index; this also writes selectLevel, which
        /// goIntoLevel reads.
        /// </summary>
        public void SelectChapter(GameObject _listener, object _args, params object[] _params)//章节选择判断
        {
          
                int current = (int)_params[0];
                selectLevel = current;
                // Only passed chapters and the single next one are selectable: with 3 passed,
                // chapter 4 is accepted and 5 ignored.
                if (selectLevel - (int)Data.self.savePassChapterI > 1)//判断是否超过下个章节
                {
                    return;
                }
                if ((int)Data.self.savePassChapterI < 0)
                {
                    goIntoLevel();
                }
                else
                {
                    // Until chapter 1 is passed (index -1 or 0), levels start without spending
                    // strength.
                    if ((int)Data.self.savePassChapterI < 1)
                    {
                        goIntoLevel();
                    }
                    else
                    {
                        selectLevel = current;
                        if (!SetCheckDataUpdate(selectLevel))//是不是直接进入关卡
                        {
                            // Boss chapters open the boss panel; others spend strength through
                            // CapterInWithStrength.
                            if (ChapterMgr.self.mainChapters[selectLevel].isBoss)
                            {
                                UiMgr.Self.CapterPanelTF.bossChapter.OpenBossPanel(selectLevel);
                            }
                            else
                            {
                                openOneVipPanel();
                                
                            }
                        }
                        Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[0]);
                    }

                }
           



        }
        #region 体力购买
        /// <summary>
        /// 打开体力不足提示
        /// </summary>
        private void openOneVipPanel()
        {
            // Costs 0 coins and 1 strength.
            CapterInWithStrength(0, 1);
        }
        /// <summary>
        /// 进入关卡
        /// </summary>
        private void goIntoLevel()
        {
            // Closes the boss panel and this panel before UiMgr loads selectLevel.
            UiMgr.Self.CapterPanelTF.bossChapter.gameObject.SetActive(false);
            UiMgr.Self.CapterPanelTF.gameObject.SetActive(false);
            UiMgr.Self.goIntoLevel(selectLevel);
        }
        /// <summary>
        /// ConsumeCoinStrength enters the level if spending succeeds. Otherwise the SetUseStrength
        /// result picks the recovery: 2 offers strength for diamonds via BuyStrength, 1 buys a coin
        /// pack sized by the coin shortfall, confirming first when IsSecondSure is set.
        /// </summary>
        public void CapterInWithStrength(int CoinNum, int StrengthNum)
        {
            if (!ConsumeCoinStrength(CoinNum, StrengthNum))
            {
                if (Data.self.SetUseStrength(CoinNum, StrengthNum) == 2)//等于2      金币不足以购买体力
                {
                    UiMgr.Self.secondSurePanel.gameObject.SetActive(true);
                    UiMgr.Self.secondSurePanel.setProperty(secondSureType.Strength, DiamondStrength, () =>
                    {
                        BuyStrength(CoinNum, StrengthNum);
                    });
                }
                else if (Data.self.SetUseStrength(CoinNum, StrengthNum) == 1)
                {
                    int coinId = UiMgr.Self.mallCenter.commonGoods.GetCoinSdkId(CoinNum - Data.self.saveCoin);                   
                    if (UiMgr.Self.IsSecondSure)//是否开启二级弹窗
                    {
                        UiMgr.Self.secondSurePanel.gameObject.SetActive(true);
                        SecondSure.self.setProperty(secondSureType.Gold, UiMgr.Self.mallCenter.commonGoods.GetPriceOfGoods(coinId),
                            () =>
                            {
                                CoinBuy(coinId, CoinNum, StrengthNum);
                            });
                    }
                    else
                    {
                        CoinBuy(coinId, CoinNum, StrengthNum);
                    }
                }
            }
        }


        /// <summary>
        /// Spends DiamondStrength[1] diamonds for strength; if that fails, buys a diamond pack
        /// matched to the diamond shortfall, confirming first when IsSecondSure is set.
        /// </summary>
        private void BuyStrength(int CoinNum, int StrengthNum)//体力购买  CoinNum使用金币  StrengthNum 体力
        {
            if (!ConsumeDiamond(DiamondStrength[1], CoinNum, StrengthNum))//如果不足消耗 限时充值提示
            {
                if (UiMgr.Self.IsSecondSure)
                {
                    UiMgr.Self.secondSurePanel.gameObject.SetActive(true);

                    UiMgr.Self.secondSurePanel.setProperty(secondSureType.Diamond, UiMgr.Self.mallCenter.commonGoods.GetPriceOfGoods(UiMgr.Self.mallCenter.commonGoods.GetDiamondSdkId(DiamondStrength[1] - Data.self.saveDiamond)), () =>
                    {
                        DiamonBuy(CoinNum, StrengthNum);
                    });

                }
                else
                {
                    DiamonBuy(CoinNum, StrengthNum);
                }
            }
        }

        /// <summary>
        /// 开始钻石购买
        /// </summary>
        /// <param name="CoinNum"></param>
        /// <param name="StrengthNum"></param>
        private void DiamonBuy(int CoinNum, int StrengthNum)
        {
            // The pack is chosen from the shortfall at purchase time. After payment the callback
            // credits the goods, logs the charge and retries ConsumeDiamond, which continues into
            // the level.
            int diamondId =UiMgr.Self.mallCenter.commonGoods.GetDiamondSdkId(DiamondStrength[1] - Data.self.saveDiamond);
            Payment.self.SetBuy(diamondId, () =>
              {
                  UiMgr.Self.mallCenter.commonGoods.CoinDiamondBuyBack(diamondId);
                  var log = new ChargeLog(diamondId, 0);
                  Logment.self.setCharge(log);
                  ConsumeDiamond(DiamondStrength[1], CoinNum, StrengthNum);
              });
        }
        /// <summary>
        /// On a successful spend, adds DiamondStrength[0] strength capped at 20, or 40 when
        /// saveIsVip3: 15 + 10 becomes 20 normally and 25 for VIP. It then saves, logs and calls
        /// ConsumeCoinStrength; the true result covers only the diamond spend.
        /// </summary>
        private bool ConsumeDiamond(int DiamondNum, int CoinNum, int StrengthNum)//钻石购买逻辑
        {
            if (Data.self.SetUseDiamond(DiamondNum))
            {
                int temp = !Data.self.saveIsVip3 ? 20 : 40;
                Data.self.saveStrength += DiamondStrength[0];
                Data.self.saveStrength = Data.self.saveStrength >= temp ? temp : (int)Data.self.saveStrength;
                Data.self.SetSaveData();
                var log = new ConsumeLog(34, 1, DiamondNum, 1, 34, 1);
                Logment.self.setConsumeLog(log);
                ConsumeCoinStrength(CoinNum, StrengthNum);
                return true;
            }
            return false;
        }
        /// <summary>
        /// A SetUseStrength result of 0 means the spend went through; coin spending is logged only
        /// when coins were used, then the save is written and the level entered.
        /// </summary>
        private bool ConsumeCoinStrength(int CoinNum, int StrengthNum)//金币购买
        {
            if (Data.self.SetUseStrength(CoinNum, StrengthNum) == 0)
            {
                if (CoinNum != 0)
                {
                    var log = new ConsumeLog(31, 2, CoinNum, 1, 31, 1);
                    Logment.self.setConsumeLog(log);
                }
                Data.self.SetSaveData();
                goIntoLevel();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 金币购买
        /// </summary>
        /// <param name="sdkId"></param>
        /// <param name="CoinNum"></param>
        /// <param name="StrengthNum"></param>
        private void CoinBuy(int sdkId,int CoinNum, int StrengthNum)
        {
            // After payment, credits the pack, logs the charge and retries the spend, which enters
            // the level on success.
            Payment.self.SetBuy(sdkId, () =>
            {
                UiMgr.Self.mallCenter.commonGoods.CoinDiamondBuyBack(sdkId);
                var log = new ChargeLog(sdkId,0);
                Logment.self.setCharge(log);

                ConsumeCoinStrength(CoinNum, StrengthNum);



            });

        }
        #endregion


        private bool SetCheckDataUpdate(int chapterLevel)//检测数据更新
        {
            return false;
        }
        private void SetToDataUpdate()//数据更新  下次开启新章节功能时打开
        {
            UiMgr.Self.CapterPanelTF.showProgress.DataUpdate();
        }




        /// <summary>
        /// Stops the unlock sequence and resets the dot index so the next enable starts cleanly. It
        /// also halts scroll inertia and returns the highlighted button to normal scale with its
        /// tweens killed.
        /// </summary>
        private void OnDisable()
        {
            showProgress = false;
            showProgressNum = 0;
            capterFaRTF.GetComponent<ScrollRect>().StopMovement();
            if (ShowChapterBtnTF)
            {
                ShowChapterBtnTF.localScale = Vector3.one;
                ShowChapterBtnTF.DOKill();
            }
               
        }
    }
}
