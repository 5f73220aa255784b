/*
 * Runs the row of pet head buttons, one per child, that select a pet and raise the selected head.
 * Start caches each child's button, inner image and starting position, and registers a click that
 * passes the child index to showAvatar. Update polls MidPetCtl.tempSelectNum and, on change,
 * resets every head before raising the chosen one.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace PetSelect
{
    public class SelectPetImg : MonoBehaviour
    {
        int childCount;
        int curPetI = -1;
        Button[] HeadBtns;
        Transform[] HeadImg;
        Vector3[] InitPoss;
        public int TopPosY;
        public float moveTime;


        // Use this for initialization
        void Start()
        {
            childCount = transform.childCount;
            HeadBtns = new Button[childCount];
            HeadImg = new Transform[childCount];
            InitPoss = new Vector3[childCount];
            for (int i = 0; i < childCount; i++)
            {
                // The index is passed as a click parameter, and SelectPet reads it back from
                // _params[0].
                int indx = i;
                HeadBtns[indx] = transform.GetChild(indx).GetComponent<Button>();
                HeadImg[indx] = HeadBtns[indx].transform.GetChild(0);
                InitPoss[indx] = HeadImg[indx].GetComponent<RectTransform>().anchoredPosition3D;
                EventTriggerListener.Get(HeadBtns[indx].gameObject).SetEventHandle(EnumTouchEventType.OnClick, SelectPet, indx);
            }
        }

        // Update is called once per frame
        void Update()
        {
            // The selected index must be below childCount, or ShowOneImg indexes past HeadImg.
            if (curPetI != UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum)
            {
                ShowOneImg();
            }
        }

        void SelectPet(GameObject _listener, object _args, params object[] _params)
        {
            int i = (int)_params[0];
            UiMgr.Self.petSelectPanel.midPetCtl.showAvatar(i);
        }

        void InitAllHeadImg()
        {
            for (int i = 0; i < childCount; i++)
            {
                HeadImg[i].GetComponent<RectTransform>().anchoredPosition3D = InitPoss[i];
                HeadImg[i].transform.GetChild(0).gameObject.SetActive(false);
            }

        }
        void ShowOneImg()
        {
            curPetI = UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum;
            InitAllHeadImg();
            // The highlight tweens on unscaled time to TopPosY; InitAllHeadImg restores the start
            // positions saved in Start.
            HeadImg[curPetI].GetComponent<RectTransform>().DOLocalMoveY(TopPosY, moveTime).SetUpdate(true);
            HeadImg[curPetI].transform.GetChild(0).gameObject.SetActive(true);
        }
    }
}
