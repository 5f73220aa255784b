/*
 * Draws a star-milestone reward bar. Stars are summed over saved missions, and reward boxes form
 * tiers of three: starsLv holds each tier's star cap, rewardLv each box's requirement and
 * saveStarReward each box's claimed flag, the last two indexed 3 × tier + box. updateStarReward
 * picks the tier, draws both star counts, fills the bar from the previous cap to this one and
 * places the marker and boxes along it. getReward claims a reachable box, grants its item, saves
 * and redraws, which can advance the tier.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CapterPanel;

public class StarReward : MonoBehaviour {
    public Transform curStarsNumTF, sumStarsNumTF, backProgressTF, starPointTF, endPointTF;
    public Image progressValue;
    public Transform[] rewardBoxTF;
    public Transform moveStarTF;
    public Transform label_wordTF;
    public int[] starsLv;
    public int[] rewardLv;
    public bool test;
    public int testnum;
    private Image[] numIma;
    /// <summary>
    /// Holds the index of the tier on display; getStarsLv sets it and every box index is computed
    /// from it.
    /// </summary>
    private int curReward;
    private int curStarsNum;
    public GameObject[] rewards;

    void Awake() {
        for (int i = 0; i < rewards.Length; i++) {
            int index = i;
            // Each button passes its array position as the event parameter, which getReward reads
            // back as the box within the current tier.
            EventTriggerListener.Get(rewards[index]).SetEventHandle(EnumTouchEventType.OnClick,getReward,index);
        }
    }

    void OnEnable() {
        updateStarReward();
        label_wordTF.gameObject.SetActive(false);
    }

    void updateStarReward() {
        curStarsNum = getStarsNum();
        if (test) {
            curStarsNum = testnum;
        }
        // getStarsLv also sets curReward, so it must run before haveRewardLv and the box indices
        // below read it.
        int curStarsLv = getStarsLv(curStarsNum);
        if (curStarsLv <= 0) {
            this.gameObject.SetActive(false);
        }
        // haveRewardLv is the previous tier's cap and serves as the bar's zero point; for tier 0
        // it is 0.
        int haveRewardLv = curReward != 0 ? starsLv[curReward - 1] : 0;
        numIma = new Image[curStarsNumTF.childCount];
        for (int i = 0; i < curStarsNumTF.childCount; i++) {
            numIma[i] = curStarsNumTF.GetChild(i).GetComponent<Image>();
        }
        UiMgr.Self.SetImageNumber(curStarsNum, numIma, UiMgr.NumSpriteEnum.Yellow_2);
        numIma = new Image[sumStarsNumTF.childCount];
        for (int i = 0; i < sumStarsNumTF.childCount; i++)
        {
            numIma[i] = sumStarsNumTF.GetChild(i).GetComponent<Image>();
        }
        UiMgr.Self.SetImageNumber(curStarsLv, numIma, UiMgr.NumSpriteEnum.Yellow_2);
        // Stars are clamped to the cap before scaling: with starsLv {10, 30}, tier 1 and 18 stars,
        // the fill is (18 − 10) / (30 − 10) = 0.4, so the marker sits 40% of the way from
        // starPointTF to endPointTF.
        progressValue.fillAmount = ((float)((curStarsNum <= curStarsLv ? curStarsNum : curStarsLv) - haveRewardLv) / (float)(curStarsLv - haveRewardLv));
        float poslength = Mathf.Abs(endPointTF.localPosition.x - starPointTF.localPosition.x);
        moveStarTF.localPosition = new Vector3(starPointTF.localPosition.x + poslength * progressValue.fillAmount, moveStarTF.localPosition.y, moveStarTF.localPosition.z);
        for (int i = 0; i < rewardBoxTF.Length; i++) {
            // Boxes use the same scale, so a box needing 20 stars in that tier sits at (20 − 10) /
            // 20 = 0.5 along the bar.
            float fillAmount = ((float)(rewardLv[3 * curReward + i] - haveRewardLv) / (float)(curStarsLv - haveRewardLv));
            rewardBoxTF[i].localPosition = new Vector3(starPointTF.localPosition.x + poslength * fillAmount, rewardBoxTF[i].localPosition.y, rewardBoxTF[i].localPosition.z);
        }

        for (int i = 0; i < rewardBoxTF.Length; i++) {
            rewardBoxTF[i].FindChild("light").gameObject.SetActive(false);
            rewardBoxTF[i].gameObject.GetComponent<DoScale>().enabled = false;
            // A claimed box shows its getreward child and an unclaimed one shows unreward, with
            // the light and DoScale pulse only once enough stars are reached.
            if ((bool)Data.self.saveStarReward[curReward * 3 + i]) {
                rewardBoxTF[i].FindChild("getreward").gameObject.SetActive(true);
                rewardBoxTF[i].FindChild("unreward").gameObject.SetActive(false);
            } else {
                rewardBoxTF[i].FindChild("getreward").gameObject.SetActive(false);
                rewardBoxTF[i].FindChild("unreward").gameObject.SetActive(true);
                if (curStarsNum >= rewardLv[curReward * 3 + i]) {
                    rewardBoxTF[i].FindChild("light").gameObject.SetActive(true);
                    rewardBoxTF[i].gameObject.GetComponent<DoScale>().enabled = true;
                }
            }

        }

    }

    int getStarsNum() {
        int starnum = 0;
        for (int i = 0; i < Data.self.saveMissions.Length; i++) {
            starnum += (int)Data.self.saveMissions[i];
        }
        return starnum;
    }

    /// <summary>
    /// Returns the cap of the first tier whose cap is not exceeded or that still has an unclaimed
    /// box, and stores that tier in curReward; e.g. with caps {10, 30} and 12 stars, tier 1 is
    /// picked only after all three tier-0 boxes are claimed. With no such tier it returns 0 and
    /// leaves curReward unchanged.
    /// </summary>
    int getStarsLv(int starsnum) {
        int starLv = 0;
        for (int i = 0; i < starsLv.Length; i++) {
            if (starsnum <= starsLv[i] || !(bool)Data.self.saveStarReward[i * 3] || !(bool)Data.self.saveStarReward[i * 3 + 1] || !(bool)Data.self.saveStarReward[i * 3 + 2]) {
                curReward = i;
                starLv = starsLv[i];
                return starLv;
            }
        }
        return starLv;
    }

    void getReward(GameObject _listener, object _args, params object[] _params) {
        // Clicks on a claimed box are ignored, and an unreachable box shows the hint label for two
        // seconds.
        int index = (int)_params[0];
        if ((bool)Data.self.saveStarReward[curReward * 3 + index]) {
            return;
        }
        if (curStarsNum < rewardLv[curReward * 3 + index]) {
            StartCoroutine(showWord());
            return;
        } else {
            // The case is the global slot 3 × tier + box, so cases 0 to 2 are tier 0's boxes and 3
            // to 5 are tier 1's.
            switch (curReward * 3 + index) {
                case 0:
                    Data.self.saveDiamond += 50;
                    UiMgr.Self.gamerewardPanel.setRewardItem(GameRewardPanel.Temp_reward.ZS);
                    UiMgr.Self.gamerewardPanel.setText("钻石X50");
                    break;
                case 1:
                    Data.self.addSP(Data.Temp_SP.JJ);
                    if (UiMgr.Self.CapterPanelTF.gbzsBtn.gameObject.activeSelf) {
                        UiMgr.Self.CapterPanelTF.gbzsBtn.showGB();
                    }
                    UiMgr.Self.gamerewardPanel.setSuiPianReward(Data.Temp_SP.JJ);
                    UiMgr.Self.gamerewardPanel.setText("集结号战宝碎片X1");
                    break;
                case 2:
                    Data.self._savePlayers[0].isHaveWing = true;
                    UiMgr.Self.gamerewardPanel.setRewardItem(GameRewardPanel.Temp_reward.BLWING);
                    UiMgr.Self.gamerewardPanel.setText("紫电迅翼");
                    break;
                case 3:
                    Data.self.saveCoin += 5000;
                    UiMgr.Self.gamerewardPanel.setRewardItem(GameRewardPanel.Temp_reward.JB);
                    UiMgr.Self.gamerewardPanel.setText("金币X5000");
                    break;
                case 4:
                    Data.self.saveDiamond += 200;
                    UiMgr.Self.gamerewardPanel.setRewardItem(GameRewardPanel.Temp_reward.ZS);
                    UiMgr.Self.gamerewardPanel.setText("钻石X200");
                    break;
                case 5:
                    Data.self._savePlayers[1].saveWeapons[3].isHave = true;
                    UiMgr.Self.gamerewardPanel.setRewardItem(GameRewardPanel.Temp_reward.HLGLD);
                    UiMgr.Self.gamerewardPanel.setText("火龙钩镰盾");
                    break;
            }
            // Marking, saving and redrawing happen before the reward panel opens, so claiming a
            // tier's last box moves the view to the next tier once stars exceed the cap.
            Data.self.saveStarReward[curReward * 3 + index] = true;
            Data.self.SetSaveData();
            updateStarReward();
            UiMgr.Self.gamerewardPanel.gameObject.SetActive(true);
        }
    }

    IEnumerator showWord() {
        label_wordTF.gameObject.SetActive(true);
        label_wordTF.GetComponent<DoMoveRect>().enabled = true;
        yield return new WaitForSeconds(2);
        label_wordTF.gameObject.SetActive(false);
    }
}
