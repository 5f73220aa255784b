using UnityEngine;

namespace DoubleGift
{
    public class FreeBag0 : MonoBehaviour
    {
        public GameObject get;

        private void Awake()
        {
            EventTriggerListener.Get(get).SetEventHandle(EnumTouchEventType.OnClick, Get);
        }

        /// <summary>
        /// Grants the free reward for the row matching the current UI position, then advances the
        /// chain by that row's one: 1 leads to freeBag1, 2 to smallBag, anything else closes the
        /// chain.
        /// </summary>
        void Get(GameObject _listener, System.Object _args, params object[] _params)
        {
            for (int i = 0; i < AldeniaManager.self.doubleGift.Count; i++)
            {
                if ((int)UiMgr.Self.UiPos[UiMgr.Self.UiPos.Count - 1] == AldeniaManager.self.doubleGift[i].two)
                {
                    Data.self.saveCoin += 100;
                    Data.self.saveDiamond += 2;
                    Data.self.SetSaveData();
                    UiMgr.Self.PlayAfterBuy();

                    // Hides only this bag; the DoubleGift parent remains active for the next step, if any.
                    gameObject.SetActive(false);

                    if (AldeniaManager.self.doubleGift[i].one == 1)
                    {
                        UiMgr.Self.doubleGift.ShowFreeBag1();
                    }
                    else if (AldeniaManager.self.doubleGift[i].one == 2)
                    {
                        UiMgr.Self.doubleGift.ShowSmall();
                    }
                    else
                    {
                        UiMgr.Self.doubleGift.gameObject.SetActive(false);
                    }


                    break;
                }
            }
        }
    }
}
