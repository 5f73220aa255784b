/*
 * Shows the stars earned in the chapter just played and records the best count in saveMissions. On
 * disable it turns all three stars back on, so the next showing starts from all on.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace WinPanel
{
    public class ShowStars : MonoBehaviour
    {
        private int starsNum = 0;
        public Transform[] StarTFs;

        void OnEnable()
        {
            SetStarsShow();
        }
        private void GetStarsNum()
        {
            starsNum = 0;
            int i = Data.self.curChapterI;
            starsNum = UiMgr.Self.gamePanel.taskShow.starNum;

            // Keeps the best result: a lower count never overwrites a higher one. The save is
            // written either way.
            if (Data.self.saveMissions[i] < starsNum)
            {
                Data.self.saveMissions[i] = starsNum;
            }
            Data.self.SetSaveData();
        }
        private void SetStarsShow()
        {
            GetStarsNum();
            // Only 1 and 2 hide stars; 3, 0 or any other value leaves all three on.
            switch (starsNum)
            {
                case 1:
                    StarTFs[1].gameObject.SetActive(false);
                    StarTFs[2].gameObject.SetActive(false);
                    break;
                case 2:
                    StarTFs[2].gameObject.SetActive(false);
                    break;
            }
        }
        private void OnDisable()
        {
            StarTFs[0].gameObject.SetActive(true);
            StarTFs[1].gameObject.SetActive(true);
            StarTFs[2].gameObject.SetActive(true);
        }
    }
}
