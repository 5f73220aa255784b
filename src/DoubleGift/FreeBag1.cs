/*
 * Grants the second free bag's reward and saves, then closes the DoubleGift parent, whose
 * OnDisable hides every bag and restores back navigation.
 */
using UnityEngine;

namespace DoubleGift
{
    public class FreeBag1 : MonoBehaviour
    {
        public GameObject get;

        private void Awake()
        {
            EventTriggerListener.Get(get).SetEventHandle(EnumTouchEventType.OnClick, Get);
        }

        void Get(GameObject _listener, System.Object _args, params object[] _params)
        {
            Data.self.saveCoin += 200;
            Data.self.saveDiamond += 5;
            Data.self.SetSaveData();
            UiMgr.Self.PlayAfterBuy();
            UiMgr.Self.doubleGift.gameObject.SetActive(false);
        }
    }
}
