/*
 * Shows an online reward popup whose two buttons both end by calling Payment.self.InitOperator and
 * hiding the popup. Claiming adds 200 coins to the save, calls SetMobileNet and defers
 * InitOperator, then saves. While the popup is active it pushes a close callback onto
 * UiMgr.Self.PanelAction, and it pops the last entry when disabled.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Start
{
    public class OnLineBag : MonoBehaviour
    {
        public GameObject getRewards;
        public GameObject back;

        private void Awake()
        {
            EventTriggerListener.Get(getRewards).SetEventHandle(EnumTouchEventType.OnClick, GetRewards);
            EventTriggerListener.Get(back).SetEventHandle(EnumTouchEventType.OnClick, Back);
        }

        private void OnEnable()
        {
            UiMgr.Self.PanelAction.Add(() => { Back(this.gameObject, null); });
        }

        private void OnDisable()
        {
            if (UiMgr.Self.PanelAction.Count >= 1)
            {
                UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
            }
        }

        void GetRewards(GameObject _listener, object _args, params object[] _params)
        {
            Data.self.saveCoin += 200;

            Payment.self.SetMobileNet();

            // InitOperator is deferred through Tool.SetCoroutine with a delay argument of 3. The
            // coin change is saved at once, and the popup is hidden before that delay runs out.
            Tool.SetCoroutine(UiMgr.Self, () => {
                Payment.self.InitOperator();
            }, 3);

            Data.self.SetSaveData();
            gameObject.SetActive(false);
        }

        void Back(GameObject _listener, object _args, params object[] _params)
        {
            Payment.self.InitOperator();
            gameObject.SetActive(false);
        }
    }
}
