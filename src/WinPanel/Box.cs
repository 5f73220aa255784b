/*
 * Rolls and grants the current chapter's win rewards when the box appears, then plays the box
 * opening. On enable the coroutine first calls showGetAward. That method rolls each entry of the
 * chapter's winGains, updates texts and icons, adds the amounts to save data and saves. After one
 * second the coroutine triggers the animator, shows the effect and plays the audio. Rewards are
 * granted again on each enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WinPanel
{
    public class Box : MonoBehaviour
    {
        public Transform BoxTF;
        public Transform BoxAwardEffect;
        public Transform getCoinTF, getDiamondTF, getFeatherTF, getPetFoodTF;

        public AudioClip boxAwardAudioClip;

        public Text getCoinText;
        public Text getDiamondText;
        public Text getFeatherText;
        public Text getPetFoodText;

        private int winGetCoin;
        private int winGetDiamond;
        private int winGetPetFood;

        private Animator boxAni;
        void Awake()
        {
            boxAni = BoxTF.GetComponent<Animator>();
        }
        private void OnEnable()
        {
            showVectoryAward();
        }
        void showVectoryAward()
        {
            StartCoroutine(showLastAward());
        }
        IEnumerator showLastAward()
        {
            showGetAward();

            // WaitForSeconds uses scaled time, so the opening waits while timeScale is 0.
            yield return new WaitForSeconds(1f);
            boxAni.SetTrigger("1");
            BoxAwardEffect.gameObject.SetActive(true);
            Data.self.SetPlayEffectAC(boxAwardAudioClip);
            yield return new WaitForSeconds(2.5f);
        }

        void showGetAward()
        {
            winGetCoin = 0;
            winGetDiamond = 0;
            winGetPetFood = 0;

            int curChapterI = Data.self.curChapterI;
            int awardsTypeLength = ChapterMgr.self.mainChapters[curChapterI].winGains.Length;
            for (int i = 0; i < awardsTypeLength; i++)
            {
                // The int overload of Random.Range excludes the maximum: min 10 and max 20 give 10
                // to 19. If min equals max, it returns min.
                int getThingNum = Random.Range(ChapterMgr.self.mainChapters[curChapterI].winGains[i].minNum, ChapterMgr.self.mainChapters[curChapterI].winGains[i].maxNum);
                // If a type appears twice, the later entry overwrites the earlier one. Feathers
                // have no case here, so getFeatherTF is left as it was.
                switch (ChapterMgr.self.mainChapters[curChapterI].winGains[i].thingType)
                {
                    case ChapterMgr.Chapter.ThingType.Coin:
                        winGetCoin = getThingNum;
                        getCoinText.text = winGetCoin.ToString();
                        break;
                    case ChapterMgr.Chapter.ThingType.Diamond:
                        winGetDiamond = getThingNum;
                        getDiamondText.text = winGetDiamond.ToString();
                        break;
                    case ChapterMgr.Chapter.ThingType.PetFood:
                        winGetPetFood = getThingNum;
                        getPetFoodText.text = winGetPetFood.ToString();
                        break;
                }
            }
            // Icons for zero amounts are hidden. Texts are only set for rolled types, so hidden
            // ones may keep older values.
            getCoinTF.gameObject.SetActive(winGetCoin > 0);
            getDiamondTF.gameObject.SetActive(winGetDiamond > 0);
            getPetFoodTF.gameObject.SetActive(winGetPetFood > 0);

            Data.self.saveCoin += winGetCoin;
            Data.self.saveDiamond += winGetDiamond;
            Data.self.savePetFood += winGetPetFood;
            Data.self.SetSaveData();
        }

        private void OnDisable()
        {
            // The effect is turned off here, so the next enable starts with it hidden.
            gameObject.SetActive(false);
            BoxAwardEffect.gameObject.SetActive(false);
        }
    }
}
