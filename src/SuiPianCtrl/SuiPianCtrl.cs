/*
 * Shows shard collection progress: each shard slot switches between two child images by whether
 * its saved value is zero. The collected count is drawn with number sprites and as a bar filled
 * count out of seven. It refreshes every frame. Clicking a shard button sets the shard panel's
 * index and opens it.
 */
using UnityEngine;
using UnityEngine.UI;
namespace SuiPianCtrl
{
    public class SuiPianCtrl : MonoBehaviour
    {
        public Transform[] suipianTF;
        public Transform progressNumTF;
        public Image progressvalue;
        private Image[] numIma;
        public GameObject[] btns;

        void Awake()
        {
            for (int i = 0; i < btns.Length; ++i)
            {
                int ii = i;
                EventTriggerListener.Get(btns[ii]).SetEventHandle(EnumTouchEventType.OnClick, showSP,ii);
            }
        }

        void Start()
        {
            showSuiPian();
        }

        void Update()
        {
            showSuiPian();
        }

        public void showSuiPian()
        {
            int num = 0;
            // The loop runs over this object's child count, so suipianTF and saveSuiPian must have
            // at least that many entries.
            int length = transform.childCount;
            for (int i = 0; i < length; ++i)
            {
                if (Data.self.saveSuiPian[i] == 0)
                {
                    // Child 0 shows an uncollected slot, child 1 a collected one.
                    suipianTF[i].GetChild(0).gameObject.SetActive(true);
                    suipianTF[i].GetChild(1).gameObject.SetActive(false);
                }
                else
                {
                    num++;
                    suipianTF[i].GetChild(0).gameObject.SetActive(false);
                    suipianTF[i].GetChild(1).gameObject.SetActive(true);
                }
            }
            // The digit images are collected again on every call.
            Image[] images = new Image[progressNumTF.childCount];

            for (int i = 0; i < progressNumTF.childCount; ++i)
            {
                images[i] = progressNumTF.GetChild(i).GetComponent<Image>();
            }
            UiMgr.Self.SetImageNumber(num, images, UiMgr.NumSpriteEnum.Purple, false, false);
            // The float division keeps fractions: 3 collected gives 3 / 7.0 ≈ 0.43 of the bar.
            progressvalue.fillAmount = num / 7.0f;
        }

        private void showSP(GameObject _listener, object _args, params object[] _params)
        {
            int index = (int)_params[0];
            // spIndex is set before activation because the panel's OnEnable reads it to fill its
            // content.
            UiMgr.Self.spPanel.spIndex = index;
            UiMgr.Self.spPanel.gameObject.SetActive(true);
        }
    }
}
