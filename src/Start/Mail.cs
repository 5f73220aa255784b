using UnityEngine;
using UnityEngine.UI;


namespace Start
{
    public class Mail : MonoBehaviour
    {

        public GameObject mailBtn;

        public GameObject tipObj;

        void Awake()
        {
            // Bound once in Awake so repeated enable/disable cycles never stack extra click
            // handlers on the mail button.
            EventTriggerListener.Get(mailBtn).SetEventHandle(EnumTouchEventType.OnClick, SetMail);
        }

        void OnEnable()
        {
            // Refreshed on every enable, so the badge reflects the count at the moment the panel
            // reappears.
            SetUnReadMailTip();
        }

        private void SetMail(GameObject _listener, object _args, params object[] _params)
        {
            AldeniaManager.self.setActivityUI(0,
                (int)Data.self.saveDayPayRmbNum,
                (int)Data.self.saveAllPayRmbNum,
                (int)Data.self.savePassChapterI + 1,
                GetCurPlayerItemID().ToString() + "_1_" + Data.self._savePlayers[Data.self.curPlayerI].level.ToString() + ",3_" + Data.self.saveBeStrongNum.ToString() + "_0");
            AldeniaManager.self.SetShowMail();
        }

        public void SetUnReadMailTip()
        {
            tipObj.SetActive(AldeniaManager.self.GetUnReadMailNum() > 0);
        }


        int GetCurPlayerItemID()
        {
            int index = Data.self.curPlayerI;
            int itemId = -1;

            switch (index)
            {
                case 0:
                    itemId = 5;
                    break;
                case 1:
                    itemId = 6;
                    break;
                case 2:
                    itemId = 7;
                    break;
                case 3:
                    itemId = 35;
                    break;
            }

            // Any index outside 0-3 yields -1, which still goes into the report string as
            // "-1_1_...".
            if (itemId < 0)
                Debug.Log("Data.self.curPlayerI is error!");

            return itemId;
        }
    }
}
