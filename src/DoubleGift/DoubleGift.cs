/*
 * Hosts a chain of reward bags: ShowFreeBag0 may open the first bag for the current UI position,
 * and the bag scripts then advance or close the chain. Back is blocked while it is active;
 * disabling restores back and hides every bag.
 */
using UnityEngine;

namespace DoubleGift
{
    public class DoubleGift : MonoBehaviour
    {
        public GameObject freeBag0;
        public GameObject freeBag1;
        public GameObject smallBag;
        int time;
        private void Awake()
        {
            time = 0;
        }
        void OnEnable()
        {
            UiMgr.Self.isCanBack = false;
        }
        void OnDisable()
        {
            UiMgr.Self.isCanBack = true;
            HideAll();
        }

        void HideAll()
        {
            freeBag0.SetActive(false);
            freeBag1.SetActive(false);
            smallBag.SetActive(false);
        }

        public bool ShowFreeBag0()
        {
            // Matches the top of UiPos against each row's two, so UiPos must not be empty; the
            // first matching row decides, and no match returns false.
            for (int i = 0; i < AldeniaManager.self.doubleGift.Count; i++)
            {
                if ((int)UiMgr.Self.UiPos[UiMgr.Self.UiPos.Count - 1] == AldeniaManager.self.doubleGift[i].two)
                {
                    // time > four allows four + 1 shows per instance, e.g. four = 2 allows three.
                    if (Data.self.savePayNum > 0 || Data.self.saveBuyThLib || time > AldeniaManager.self.doubleGift[i].four)
                        return false;
                    int temI = Random.Range(1, 100);
                    if (temI > AldeniaManager.self.doubleGift[i].three)
                        return false;
                    time++;
                    gameObject.SetActive(true);
                    freeBag0.SetActive(true);
                    return true;
                }
            }
            return false;


        }

        public void ShowFreeBag1()
        {
            freeBag1.SetActive(true);
        }

        public void ShowSmall()
        {
            smallBag.SetActive(true);
        }
    }
}
