/*
 * Shows a reward popup for an item or fragment, plays its entrance animation, hides itself when
 * done and then runs a completion callback. Callers first pick the content with setSuiPianReward,
 * setRewardItem or showGBHTAni, each of which resets the UI through setInit. They can then attach
 * a target and callback with setSpMoveTF or setPlayerOverAction, and only after that activate the
 * panel. OnEnable reads the state those calls left to choose one of three sequences: the ani_htTF
 * clip, the XGZB robot display, or the scale pop with an optional flight to a target.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class GameRewardPanel : MonoBehaviour
{
    /// <summary>
    /// 碎片类型
    /// </summary>
    public enum Temp_reward
    {
        SP,//碎片
        ZS,
        CWQQG,
        JB,
        HLGLD,
        PetFood,
        XGZB,
        BLWING,
    }
    public Transform gamerewardTF;
    public Transform rewardTF;
    /// <summary>
    /// 碎片类型item容器
    /// </summary>
    public Transform reward_itemTF;
    public Transform text_rewardTF;
    /// <summary>
    /// 碎片类型图片资源
    /// </summary>
    public Texture[] img_SP;
    public Transform ani_htTF;
    public AudioClip sound_ht;
    public Transform XGZBTF;
    public Transform reward_LightTF;
    /// <summary>
    /// 初始化UI位置
    /// </summary>
    private Vector3 initPoint;
    /// <summary>
    /// 当前碎片类型
    /// </summary>
    private Temp_reward temp_type;
    /// <summary>
    /// 碎片动画完成目标位置
    /// </summary>
    private Transform spMoveTF;
    /// <summary>
    /// 动画完成所执行的操作
    /// </summary>
    private Action moveaction;
    /// <summary>
    /// Callback for the ani_htTF sequence only; unlike moveaction, setInit does not clear it.
    /// </summary>
    private Action action;

    void Start()
    {
        initPoint = new Vector3(rewardTF.transform.localPosition.x, rewardTF.transform.localPosition.y, rewardTF.transform.localPosition.z);
    }


    /// <summary>
    /// 界面显示时初始化重置界面
    /// </summary>
    void OnEnable()
    {
        UiMgr.Self.PlayAfterBuy();
        // ani_htTF is active only after showGBHTAni, because setInit deactivates it; in that case
        // the clip gets 1.7 seconds before the panel closes.
        if (ani_htTF.gameObject.activeSelf)
        {
            Tool.SetCoroutine(this, () =>
            {
                GBHTAni();
            }, 1.7f, true);
        }
        else
        {
            // temp_type is left by the last setRewardItem or setSuiPianReward call; XGZB gets the
            // robot display instead of the scale pop.
            if (temp_type == Temp_reward.XGZB)
            {
                StartCoroutine(showXGZBAni());
            }
            else
            {
                StartCoroutine(initAction());
            }
        }
    }

    /// <summary>
    /// 初始化ui
    /// </summary>
    public void setInit()
    {
        // Hides every reward item so only the one chosen by the caller shows. It also clears the
        // target and callback so a previous reward's callback cannot run for this one.
        // reward_LightTF is turned back on here and is turned off again only for XGZB and BLWING.
        for (int i = 0; i < reward_itemTF.childCount; i++)
        {
            reward_itemTF.GetChild(i).gameObject.SetActive(false);
        }
        rewardTF.transform.localPosition = new Vector3(initPoint.x, initPoint.y, initPoint.z);
        spMoveTF = null;
        moveaction = null;
        gamerewardTF.gameObject.SetActive(false);
        ani_htTF.gameObject.SetActive(false);
        reward_LightTF.gameObject.SetActive(true);
    }

    /// <summary>
    /// 设置展示界面的文本内容
    /// </summary>
    /// <param name="text"></param>
    public void setText(string text)
    {
        // Does nothing when text_rewardTF is unassigned or destroyed, since Unity's object bool
        // check covers both.
        if (text_rewardTF)
        {
            this.text_rewardTF.gameObject.GetComponent<Text>().text = text;
        }
    }
    /// <summary>
    /// 设置显示碎片item
    /// </summary>
    /// <param name="type"></param>
    public void setSuiPianReward(Data.Temp_SP type)
    {
        this.setInit();

        this.gamerewardTF.gameObject.SetActive(true);
        this.temp_type = GameRewardPanel.Temp_reward.SP;
        // The child is looked up by name, so the hierarchy must keep a child called suipian under
        // reward_itemTF.
        Transform suipianTF = this.reward_itemTF.FindChild("suipian");
        suipianTF.gameObject.SetActive(true);
        suipianTF.gameObject.GetComponent<RawImage>().texture = this.img_SP[(int)type];
    }


    public void setRewardItem(Temp_reward type)
    {
        this.setInit();

        this.gamerewardTF.gameObject.SetActive(true);
        this.temp_type = type;

        // SP has no case here, so passing it activates no item; fragments go through
        // setSuiPianReward.
        switch (type)
        {
            case Temp_reward.ZS:
                this.reward_itemTF.FindChild("zuanshi").gameObject.SetActive(true);
                break;
            case Temp_reward.CWQQG:
                this.reward_itemTF.FindChild("QQCWG").gameObject.SetActive(true);
                break;
            case Temp_reward.JB:
                this.reward_itemTF.FindChild("jinbi").gameObject.SetActive(true);
                break;
            case Temp_reward.HLGLD:
                this.reward_itemTF.FindChild("XCWQ").gameObject.SetActive(true);
                break;
            case Temp_reward.PetFood:
                this.reward_itemTF.FindChild("petfood").gameObject.SetActive(true);
                break;
            case Temp_reward.XGZB:
                this.reward_itemTF.FindChild("XGZB").gameObject.SetActive(true);
                this.reward_LightTF.gameObject.SetActive(false);
                break;
            case Temp_reward.BLWING:
                this.reward_itemTF.FindChild("wing").gameObject.SetActive(true);
                this.reward_LightTF.gameObject.SetActive(false);
                break;
        }
    }
    //弹出效果
    void SetRewardTFAppear()
    {
        // Grows from 0.2 to 2.2 over 0.4 seconds, then settles back to 2.0 over 0.2 seconds.
        // SetUpdate(true) runs both tweens on unscaled time, so they play even when Time.timeScale
        // is 0.
        rewardTF.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        rewardTF.DOScale(new Vector3(2.2f, 2.2f, 2.2f), 0.4f).OnComplete(() =>
        {
            rewardTF.DOScale(new Vector3(2.0f, 2.0f, 2.0f), 0.2f).SetUpdate(true);
        }).SetUpdate(true);
    }
    //碎片移动效果
    void SetRewardTFHide()
    {
        // Only fragment rewards with a target fly away: they shrink to 0.2 and move to the
        // target's world position in 0.2 seconds, then hide and call moveaction. The other branch
        // hides without calling moveaction.
        if (this.temp_type == Temp_reward.SP && this.spMoveTF != null)
        {
            rewardTF.DOScale(new Vector3(0.2f, 0.2f, 0.2f), 0.2f).SetUpdate(true);
            rewardTF.DOMove(spMoveTF.position, 0.2f).OnComplete(() =>
            {
                UiMgr.Self.gamerewardPanel.gameObject.SetActive(false);
                if (moveaction != null)
                {
                    moveaction();
                }
            }).SetUpdate(true);
        }
        else
        {
            UiMgr.Self.gamerewardPanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 动画开始
    /// </summary>
    /// <returns></returns>
    IEnumerator initAction()
    {
        // Same pop as SetRewardTFAppear but without SetUpdate, so these tweens and the wait follow
        // scaled time. The 2-second wait covers the 0.6-second pop plus about 1.4 seconds of
        // display.
        rewardTF.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        rewardTF.DOScale(new Vector3(2.2f, 2.2f, 2.2f), 0.4f).OnComplete(() =>
        {
            rewardTF.DOScale(new Vector3(2.0f, 2.0f, 2.0f), 0.2f);
        });
        yield return new WaitForSeconds(2f);
        // Both branches hide the panel and then call moveaction; the fragment branch does so only
        // after its 0.2-second flight completes.
        if (this.temp_type == Temp_reward.SP && this.spMoveTF != null)
        {
            rewardTF.DOScale(new Vector3(0.2f, 0.2f, 0.2f), 0.2f);
            rewardTF.DOMove(spMoveTF.position, 0.2f).OnComplete(() =>
            {
                UiMgr.Self.gamerewardPanel.gameObject.SetActive(false);
                if (moveaction != null)
                {
                    moveaction();
                }
            });
        }
        else
        {
            UiMgr.Self.gamerewardPanel.gameObject.SetActive(false);
            if (moveaction != null)
            {
                moveaction();
            }
        }
    }

    /// <summary>
    /// 设置奖励完成的操作
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="action"></param>
    public void setSpMoveTF(Transform trans, System.Action action)
    {
        // Must be called after setSuiPianReward or setRewardItem, because their setInit call
        // clears both fields.
        this.spMoveTF = trans;
        this.moveaction = action;
    }

    public void showGBHTAni(System.Action _action)
    {
        // setInit runs first so no reward item is left showing under the clip.
        setInit();
        Data.self.SetPlaySpeakAC(sound_ht);
        ani_htTF.gameObject.SetActive(true);
        action = _action;
    }

    void GBHTAni()
    {
        // The panel is hidden before the callback runs, so a callback that opens this panel again
        // is not undone by this call.
        this.gameObject.SetActive(false);
        if (action != null)
        {
            action();
        }
    }

    public void setPlayerOverAction(System.Action _action)
    {
        // Sets only the callback and keeps any target; like setSpMoveTF, it must follow the setter
        // that calls setInit.
        moveaction = _action;
    }

    IEnumerator showXGZBAni()
    {
        // The robot display gets a fixed 3 seconds of scaled time before the panel hides and
        // moveaction runs.
        XGZBTF.GetComponent<UIPlayers>().ShowRobot();
        yield return new WaitForSeconds(3f);
        UiMgr.Self.gamerewardPanel.gameObject.SetActive(false);
        if (moveaction != null)
        {
            moveaction();
        }
    }
}
