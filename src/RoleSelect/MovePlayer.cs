/*
 * Drives the character carousel on the role-select screen. On wake it wires the arrow buttons,
 * stores the strip's start position and instantiates one role model and one fruit model per prefab
 * under their parent slots. OnEnable picks which role to show from the saved chapter progress and
 * the pop-up switch. The arrow clicks, swipe handlers and outside callers all go through ShowRole.
 * ShowRole slides the shared strip to the chosen slot, swaps the active model, settles the skin
 * flag and writes the choice back to Data.self.curPlayerI. Update then waits for the model's start
 * animation to finish before playing its pose once.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace RoleSelect
{
    /// <summary>
    /// Index order is shared by PlayerTFs, Players, mechaParents, guobaos and the audio clip list,
    /// so slot i in each refers to the same role.
    /// </summary>
    public class MovePlayer : MonoBehaviour
    {
        /// <summary>
        /// The strip that slides horizontally; its x is always InitPos.x minus showMove times the
        /// shown index.
        /// </summary>
        public RectTransform PlayerTF;
        public Transform[] PlayerTFs;
        public Transform[] mechaParents;
        public Transform[] guobaoParents;
        public float showMove;
        /// <summary>
        /// Duration in seconds of the slide tween started in ShowRole.
        /// </summary>
        public float moveTm;
        private int curPlayerI;
        private Vector3 InitPos;
        /// <summary>
        /// Raised by every ShowRole call and cleared by ShowEffect, so the pose plays once per
        /// selection.
        /// </summary>
        private bool IsCanShowEffect;
        //这个量记录选人界面上次的人物  
        [NonSerialized]
        public int PlayerIEnter;
        public GameObject left;
        public GameObject right;
        /// <summary>
        /// Holds four role slots; ClonePlayer fills as many as there are role prefabs.
        /// </summary>
        private Transform[] Players = new Transform[4];
        /// <summary>
        /// Screen x of the last touch or mouse sample, reset on every drag event so each step is
        /// measured from the previous event.
        /// </summary>
        private float LastMousePositionX;
        /// <summary>
        /// Holds three fruit slots; roles at index 3 and above have no fruit model, which is why
        /// the fruit code checks curPlayerI &lt; 3.
        /// </summary>
        private Transform[] guobaos = new Transform[3];
        void Awake()
        {
            EventTriggerListener.Get(left).SetEventHandle(EnumTouchEventType.OnClick, selectLeft);
            EventTriggerListener.Get(right).SetEventHandle(EnumTouchEventType.OnClick, selectRight);
            // Captured before any ShowRole call moves the strip, so every slide target is relative
            // to the untouched start position.
            InitPos = PlayerTF.anchoredPosition3D;
            ClonePlayer();
        }
        void OnEnable()
        {
            // Recorded before ShowRole overwrites Data.self.curPlayerI, so
            // RoleSelectPanel.OnDisable can restore the role used in the current fight.
            PlayerIEnter = Data.self.curPlayerI;
            // With pop-ups off, chapters up to 1 and chapter 4 force role 0 and the rest keep the
            // saved role. With pop-ups on, chapter 4 forces 0, chapters up to 1 keep the saved
            // role, and the rest show the highest-index role not yet owned.
            if (!UiMgr.Self.IsCanPopUp)
            {
                if (Data.self.savePassChapterI <= 1 || Data.self.savePassChapterI == 4)
                {
                    ShowRole(0);
                }
                else
                {
                    ShowRole(Data.self.curPlayerI);
                }
            }
            else if (Data.self.savePassChapterI == 4) 
            { 
                ShowRole(0);
            }
            else if (Data.self.savePassChapterI <= 1)
            {
                ShowRole(Data.self.curPlayerI);
            }
            else
            {
                ShowRole(GetBestUnLockPlayer());
            }
        }
        /// <summary>
        /// Must run once before any ShowRole call, since ShowRole indexes Players and guobaos
        /// directly.
        /// </summary>
        private void ClonePlayer()
        {
            for (int i = 0; i < UiMgr.Self.RolesPre.Length; i++)
            {
                Players[i] = Instantiate(UiMgr.Self.RolesPre[i]) as Transform;
                // Passing false keeps the prefab's local position, rotation and scale relative to
                // the slot instead of its world placement.
                Players[i].SetParent(mechaParents[i], false);
                // Re-layers every renderer of the model, including inactive ones, against the
                // role-select panel so the 3D models sort with that UI.
                UiDepth.self.SetChangeRendersDepth(UiMgr.Self.roleSelectPanel.GetComponent<RectTransform>(), Players[i].GetComponentsInChildren<Renderer>(true));
                // Every role except the last prefab is given weapon 1 at spawn.
                if (i < UiMgr.Self.RolesPre.Length - 1)
                    Players[i].GetComponent<UIPlayers>().ShowWeapon(1);
            }
            for (int i = 0; i < UiMgr.Self.FruitPre.Length; i++)
            {
                guobaos[i] = Instantiate(UiMgr.Self.FruitPre[i]) as Transform;
                guobaos[i].SetParent(guobaoParents[i], false);
                UiDepth.self.SetChangeRendersDepth(UiMgr.Self.roleSelectPanel.GetComponent<RectTransform>(), guobaos[i].GetComponentsInChildren<Renderer>(true));
            }
        }
        void Update()
        {
            if (IsCanShowEffect)
            {
                //移动完成  
                if (Players[curPlayerI].GetComponent<UIPlayers>().IsStartOver)
                {
                    ShowEffect();
                }
            }
        }
        private void ShowEffect()
        {
            IsCanShowEffect = false;
            Players[curPlayerI].GetComponent<UIPlayers>().ShowPose();
        }
        /// <summary>
        /// Moving right past the last slot wraps to 0. The strip first jumps one step to the right
        /// of the start (InitPos.x + showMove), so the tween to InitPos.x still slides leftward.
        /// </summary>
        void selectRight(GameObject _listener, object _args, params object[] _params)
        {
            int temp = curPlayerI;
            // The outgoing role's slot is hidden before the index changes; ShowRole's hidePlayer
            // hides the rest.
            PlayerTFs[temp].gameObject.SetActive(false);
            temp++;
            if (temp > (PlayerTFs.Length - 1))
            {
                temp = 0;
                PlayerTF.anchoredPosition3D = new Vector3(InitPos.x + showMove, 0, -300);
            }
            ShowRole(temp);
        }
        /// <summary>
        /// Moving left past 0 wraps to the last slot. With 4 slots and showMove 500, the strip
        /// jumps to InitPos.x - 2000, then tweens to InitPos.x - 1500, keeping the slide direction
        /// rightward.
        /// </summary>
        void selectLeft(GameObject _listener, object _args, params object[] _params)
        {

            int temp = curPlayerI;
            PlayerTFs[temp].gameObject.SetActive(false);
            temp--;
            if (temp < 0)
            {
                temp = (PlayerTFs.Length - 1);
                PlayerTF.anchoredPosition3D = new Vector3(InitPos.x - showMove * PlayerTFs.Length, 0, -300);
            }
            ShowRole(temp);
        }
        /// <summary>
        /// Default overload that always plays the role's voice clip.
        /// </summary>
        public void ShowRole(int num)
        {
            ShowRole(num, true);
        }
        /// <summary>
        /// 人物旋转
        /// </summary>
        /// <param name="num">0,1,2,3</param>
        public void ShowRole(int num, bool isPlayAudio)
        {
            IsCanShowEffect = true;
            // JudgeSkin runs only when the index changes, so reselecting the same role (as
            // ChangeSkin does) keeps the current skin flag. curPlayerI is assigned first because
            // JudgeSkin reads it.
            if (curPlayerI != num)
            {
                curPlayerI = num;
                Data.self.isCurNew = JudgeSkin();
            }
            else
            {
                curPlayerI = num;
            }
            // During a fight the live player's skin is switched to match the new choice.
            if (UiMgr.Self.gamePanel.gameObject.activeSelf)
            {
                Player.self.SetNewSkin(curPlayerI);
            }

            hidePlayer();
            Players[curPlayerI].GetComponent<UIPlayers>().IsCurClassic = Data.self.isCurNew;
            // Fruit slots exist only for indices 0 to 2; ShowGuoBao shows them again later.
            if (curPlayerI < 3)
            {
                guobaos[curPlayerI].gameObject.SetActive(false);
            }
            PlayerTFs[curPlayerI].gameObject.SetActive(true);
            Players[curPlayerI].GetComponent<UIPlayers>().ShowRobot();
            UiMgr.Self.roleSelectPanel.pro.backForthMove.Move();
            // Target x is InitPos.x - showMove * index, so index 2 with showMove 500 ends 1000
            // left of the start. SetUpdate(true) lets the tween run while Time.timeScale is 0.
            PlayerTF.DOAnchorPos3D(new Vector3(InitPos.x - showMove * curPlayerI, 0, -300), moveTm).SetEase(Ease.Linear).SetUpdate(true);
            // Written before setFightingPower and the audio lookup, both of which run after the
            // saved index has changed.
            Data.self.curPlayerI = curPlayerI;
            UiMgr.Self.setFightingPower();
            if (isPlayAudio)
            {
                Data.self.SetPlaySpeakAC(UiMgr.Self.FruitAudioClip[Data.self.curPlayerI]);
            }
        }
        /// <summary>
        /// 变态选人界面果宝
        /// </summary>
        public void ShowGuoBao()
        {
            // Only indices 0 to 2 have a fruit model; other indices do nothing.
            if (curPlayerI < 3)
            {
                guobaos[curPlayerI].gameObject.SetActive(true);
                guobaos[curPlayerI].GetComponent<UIFruit>().ShowHand(true);
                guobaos[curPlayerI].GetComponent<UIFruit>().ShowJump();
            }
        }
        //判断是否是进化皮肤  
        private bool JudgeSkin()
        {
            //2关之前做任何判断  
            if (Data.self.savePassChapterI <= 1)
            {
                return false;
            }
            //火星不变成进化  
            if (curPlayerI == 3)
            {
                return false;
            }
            //战斗中不改变  
            if (UiMgr.Self.gamePanel.gameObject.activeSelf)
            {
                return false;
            }
            //没获得肯定不是进化  
            if (Data.self._savePlayers[curPlayerI].level <= 0)
            {
                return false;
            }
            //已获得没买过，则循环型出现进化  
            if (!Data.self._savePlayers[curPlayerI].isBuySkin)
            {
                // Unity's integer Random.Range excludes its maximum, so temp is 1 to 9 and values
                // up to 6 give the evolved skin 6 times in 9.
                int temp = UnityEngine.Random.Range(1, 10);
                if (temp <= 6)
                    return true;
                return false;
            }
            //已经获得且买过了显示进化  
            return true;
        }
        //选人界面点击切换皮肤  
        public void ChangeSkin()
        {
            // Toggles the saved flag, then re-shows the same index so JudgeSkin is skipped and the
            // toggle survives.
            Data.self.isCurNew = !Data.self.isCurNew;
            ShowRole(curPlayerI, true);
        }
        private void hidePlayer()
        {
            for (int i = 0; i < PlayerTFs.Length; i++)
            {
                PlayerTFs[i].gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 选人界面滑动处理
        /// </summary>
        /// <param name="baseEventData"></param>
        public void SetBeginDrag(BaseEventData baseEventData)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.touchCount == 1)
                {
                    LastMousePositionX = Input.GetTouch(0).position.x;
                }
            }
            else
            {
                LastMousePositionX = Input.mousePosition.x;
            }
        }

        public void SetDrag(BaseEventData baseEventData)
        {
            float moveX = 0.0f;
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.touchCount == 1)
                {
                    Touch t = Input.GetTouch(0);
                    Vector2 mousePosition = t.position;
                    moveX = mousePosition.x - LastMousePositionX;

                    // A rightward move of 100 pixels or more selects the previous role and a
                    // leftward one selects the next. The anchor resets after every event, so each
                    // single event must cover the full 100 pixels.
                    if (moveX >= 100)
                    {
                        selectLeft(base.gameObject, null);
                    }
                    else if (moveX <= -100)
                    {
                        selectRight(base.gameObject, null);
                    }
                    LastMousePositionX = Input.GetTouch(0).position.x;



                }
            }
            else
            {
                Vector3 mousePosition = Input.mousePosition;
                moveX = mousePosition.x - LastMousePositionX;

                if (moveX >= 100)
                {
                    selectLeft(base.gameObject, null);
                }
                else if (moveX <= -100)
                {
                    selectRight(base.gameObject, null);
                }
                LastMousePositionX = Input.mousePosition.x;
            }

            // Runs on every drag event, whether or not the selection changed.
            Data.self.SetPlaySpeakAC(UiMgr.Self.FruitAudioClip[Data.self.curPlayerI]);
        }
        private int GetBestUnLockPlayer()
        {
            // Scans from index 3 down and returns the first role with level below 1. If all four
            // are owned it returns a random index 0 to 2, because Random.Range with ints excludes
            // 3.
            for (int i = 3; i >= 0; i--)
            {
                if (Data.self._savePlayers[i].level < 1)
                {
                    return i;
                }
            }
            return UnityEngine.Random.Range(0, 3);
        }
    }

}
