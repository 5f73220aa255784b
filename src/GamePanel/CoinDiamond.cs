/*
 * Shows the saved coin and diamond counts from Data.self in two text fields, polling each frame
 * and rewriting a field only when its integer value changes. Clicking either currency button opens
 * the mall and plays a button sound, first resetting the game panel's controls if that panel is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;
namespace GamePanel
{
    public class CoinDiamond : MonoBehaviour
    {
        GameObject diamond;
        GameObject coin;
        public Text CoinText;
        public Text DiamondText;
        /// <summary>
        /// Starting at -1 makes the first refresh write both texts, unless a count itself casts to
        /// -1.
        /// </summary>
        int CoinShow = -1;
        int DiamondShow = -1;
        static readonly string diamondStr = "Diamond/ImaBtn";
        static readonly string coinStr = "Coin/ImaBtn";
        void Awake()
        {
            refresh();
            // Find paths are relative to this object, so a missing child makes .gameObject throw.
            diamond = transform.Find(diamondStr).gameObject;
            coin = transform.Find(coinStr).gameObject;
            EventTriggerListener.Get(diamond).SetEventHandle(EnumTouchEventType.OnClick, GoMall);
            EventTriggerListener.Get(coin).SetEventHandle(EnumTouchEventType.OnClick, GoMall);
        }
        void Update()
        {
            refresh();
        }
        void refresh()
        {

            if (CoinShow != (int)Data.self.saveCoin)
            {
                CoinShow = (int)Data.self.saveCoin;
                if (CoinText != null)
                {
                    CoinText.text = CoinShow.ToString();
                }
            }

            if (DiamondShow != (int)Data.self.saveDiamond)
            {
                DiamondShow = (int)Data.self.saveDiamond;
                if (DiamondText != null)
                {
                    DiamondText.text = DiamondShow.ToString();
                }

            }

        }
        void GoMall(GameObject _listener, object _args, params object[] _params)
        {
            // The controls are reset only while the game panel is visible.
            if (UiMgr.Self.gamePanel.gameObject.activeSelf)
            {
                UiMgr.Self.gamePanel.SetJoySticMove();
                UiMgr.Self.gamePanel.SetRunAttackMove();
                UiMgr.Self.gamePanel.SetAttackMove();
            }
            UiMgr.Self.mallCenter.OpenMallPanel(null);
            Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[0]);
        }
    }
}
