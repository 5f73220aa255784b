/*
 * Manages the row of character head buttons on the role select screen. Start finds each child
 * button, its head image and that image's resting position, then registers a click handler that
 * passes on the child's index. A click asks the role panel to show that role and advances two
 * tutorial steps. Update watches Data.self.curPlayerI; on any change, every head is reset and the
 * selected one slides up and shows its marker.
 */
using UnityEngine;
using DG.Tweening;

namespace RoleSelect
{
    public class HeadBtn : MonoBehaviour
    {
        private int childCount;
        private GameObject[] HeadBtns;
        private Transform[] HeadImg;
        private Vector3[] InitPoss;
        public int TopPosY;
        public float moveTime;
        /// <summary>
        /// Starting at -1 makes the first Update always run ShowOneImg, so a head is raised as soon
        /// as the screen opens.
        /// </summary>
        private int curPlayerI = -1;

        void Start()
        {
            childCount = this.transform.childCount;
            HeadBtns = new GameObject[childCount];
            HeadImg = new Transform[childCount];
            InitPoss = new Vector3[childCount];
            for (int i = 0; i < childCount; i++)
            {
                // The copy j is passed as the handler argument, so each button sends its own child
                // index, which SelectPlayer reads from _params[0].
                int j = i;
                HeadBtns[j] = this.transform.GetChild(j).gameObject;
                // Each button's first child is treated as its head image, and that image's first
                // child as the selected marker.
                HeadImg[j] = HeadBtns[j].transform.GetChild(0);
                InitPoss[j] = HeadImg[j].GetComponent<RectTransform>().anchoredPosition3D;
                EventTriggerListener.Get(HeadBtns[j]).SetEventHandle(EnumTouchEventType.OnClick, SelectPlayer, j);
            }
        }

        void Update()
        {
            if (curPlayerI != Data.self.curPlayerI)
            {
                ShowOneImg();
            }
        }

        void SelectPlayer(GameObject _listener, object _args, params object[] _params)
        {
            UiMgr.Self.roleSelectPanel.movePlayer.ShowRole((int)_params[0]);
            UiMgr.Self.teachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.SecondCapter);
            UiMgr.Self.teachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.TeachMars);
        }

        //初始化HeadImg的所有位置
        void InitAllHeadImg()
        {
            for (int i = 0; i < childCount; i++)
            {
                // Running tweens are killed before the reset, so an unfinished slide cannot move
                // an image off its resting position afterwards.
                HeadImg[i].GetComponent<RectTransform>().DOKill();
                HeadImg[i].GetComponent<RectTransform>().anchoredPosition3D = InitPoss[i];
                HeadImg[i].GetChild(0).gameObject.SetActive(false);
            }
        }

        //移动一个headImg
        void ShowOneImg()
        {
            curPlayerI = Data.self.curPlayerI;
            InitAllHeadImg();
            // SetUpdate(true) lets the slide play even when the game's time scale is paused.
            // curPlayerI must be a valid child index.
            HeadImg[curPlayerI].GetComponent<RectTransform>().DOLocalMoveY(TopPosY, moveTime).SetUpdate(true);
            HeadImg[curPlayerI].GetChild(0).gameObject.SetActive(true);
        }
    }
}
