/*
 * Plays the entrance display for the current player: it shows that player's mascot object (only
 * indices below 3 have one) and name texture, then after the yanchishijian delay calls
 * Player.self.SetGameStartShowRobot.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GamePanel
{
    public class ChuChang : MonoBehaviour
    {
        public Transform[] guoBaos;
        public RawImage guoBaoName;
        public Texture[] names;
        public float yanchishijian;
        /// <summary>
        /// Set once the delayed call has fired, so OnDisable knows whether to make that call
        /// itself.
        /// </summary>
        bool isSetShowRobot;
        private void OnEnable()
        {
            isSetShowRobot = false;
            HideAllGuoBao();
            if (Data.self.curPlayerI < 3)
            {
                guoBaos[Data.self.curPlayerI].gameObject.SetActive(true);
            }
            // names is indexed for every player index, unlike guoBaos, so it needs an entry per
            // player.
            guoBaoName.texture = names[Data.self.curPlayerI];
            Tool.SetCoroutine(this, () =>
            {
                isSetShowRobot = true;
                if (Player.self != null)
                {
                    Player.self.SetGameStartShowRobot();
                }
                
            }, yanchishijian, false);
        }

        private void OnDisable()
        {
            if (Player.self != null && !isSetShowRobot)
            {
                Player.self.SetGameStartShowRobot();
            }
            HideAllGuoBao();
        }

        void HideAllGuoBao()
        {
            for (int i = 0; i < guoBaos.Length; i++)
            {
                guoBaos[i].gameObject.SetActive(false);
            }
        }
    }
}
