/*
 * Opens and closes the pet selection screen and offers a rewarded video for diamonds.
 * OpenPetSelectPanel hides the caller and remembers it; Back hides the panel and shows the caller
 * again. OnEnable pushes a log position and a back action onto UiMgr's lists, and OnDisable pops
 * the last entry of each, so they work as a stack.
 */
using UnityEngine;
using System;

namespace PetSelect
{
    public class PetSelectPanel : MonoBehaviour
    {

        public MidPetCtl midPetCtl;

        public Fight fight;
        public PetProperty petProperty;
        public upgradePanel upgradepanel;
        [System.NonSerialized]
        public GameObject ParentObj;
        public GameObject close, next;
        public int[] PetSdkId;
        public GameObject adObj;

        static private System.Action hk = null;

        private void Awake()
        {
            EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Back);
            // Both close and next simply go back.
            EventTriggerListener.Get(next).SetEventHandle(EnumTouchEventType.OnClick, Back);
            EventTriggerListener.Get(adObj).SetEventHandle(EnumTouchEventType.OnClick, ShowAD);
        }

        void OnEnable()
        {
            UiMgr.Self.UiPos.Add(LogUiPos.pet);
            UiMgr.Self.PanelAction.Add(() =>
            {
                Back(this.gameObject, null);
            });
            UiMgr.Self.ShowGift(true);
            ADMgr.ShowThirdAdView(ADPos.宠物界面X);
            adObj.SetActive(ADMgr.GetCanShowDomobVideo());
        }

        /// <summary>
        /// The count checks skip popping when a list is already empty.
        /// </summary>
        void OnDisable()
        {
            if (UiMgr.Self.UiPos.Count >= 1)
                UiMgr.Self.UiPos.RemoveAt(UiMgr.Self.UiPos.Count - 1);
            if (UiMgr.Self.PanelAction.Count >= 1)
                UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
        }

        void Back(GameObject _listener, object _args, params object[] _params)
        {
            this.gameObject.SetActive(false);
            if (ParentObj != null)
            {
                ParentObj.SetActive(true);
            }
        }
        public void OpenPetSelectPanel(GameObject FromObj)
        {
            ParentObj = FromObj;
            if (ParentObj != null)
            {
                ParentObj.SetActive(false);
            }
            this.gameObject.SetActive(true);
        }

        /// <summary>
        /// Only when the video callback runs are 10 diamonds added and saved.
        /// </summary>
        void ShowAD(GameObject _listener, object _args, params object[] _params)
        {
            ADMgr.ShowVideo(-3, () =>
            {
                Data.self.saveDiamond += 10;
                Data.self.SetSaveData();
            });
        }
    }
}
