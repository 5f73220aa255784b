/*
 * Shows the selected pet's name, level out of 15, rank badge, fighting power, skill and life bars,
 * and ability texts. A refresh comes either from MidPetCtl.showAvatar firing backForthMove, whose
 * action OnEnable registers, or from Update when the same pet's saved level changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace PetSelect
{
    public class PetProperty : MonoBehaviour
    {
        [System.Serializable]
        public class SkillDsc
        {
            public string passivity;
            public string initiative;
        }
        public SkillDsc[] skillDscs;
        public string[] Names;
        public Text nameText;
        public Text level;
        public Text PowerText;
        public Transform[] Ranks;
        public Image skill;
        public Image Life;
        public Text PassivityAbility;
        public Text InitiativeAbility;
        public BackForthMove backForthMove;
        int temSelectNum = -1;
        int petLevel = -1;



        void OnEnable()
        {
            backForthMove.SetAction(() =>
            {
                setRoleProperty();
            });
            setRoleProperty();
        }

        void Update()
        {
            // A change of selection is handled by the backForthMove action, so this check only
            // covers a level change on the pet already shown.
            if (temSelectNum == UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum && petLevel != Data.self.savePetLevels[UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum])
                setRoleProperty();
        }

        void setRoleProperty()
        {
            int curPlayerI = Data.self.curPlayerI;
            temSelectNum = UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum;
            petLevel = Data.self.savePetLevels[UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum];
            int petLevel_Int = (int)Data.self.savePetLevels[temSelectNum];
            ShowRank(temSelectNum);
            nameText.text = Names[UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum].ToString();
            // 15 matches the level used for the bar maximums below.
            level.text = petLevel_Int.ToString() + "/15";
            int Power = UiMgr.Self.playerStats[curPlayerI].FightingPower;
            PowerText.text = Power.ToString();

            // Each bar is the current value over a maximum taken at level 15 plus headroom (15 for
            // skill, 200 for life). Example: numBase 10, numAddWithLevel 2 and level 5 give skill
            // 20 / 55, about 0.36. With isCurNew set, the current value is 10% higher.
            float skillMax = Data.self.pets[temSelectNum].buffs[1].numBase + Data.self.pets[temSelectNum].buffs[1].numAddWithLevel * 15 + 15;
            float skillCur = Data.self.pets[temSelectNum].buffs[1].numBase + Data.self.pets[temSelectNum].buffs[1].numAddWithLevel * petLevel_Int;
            if (Data.self.isCurNew)
                skillCur = skillCur * 1.1f;
            skill.fillAmount = skillCur / skillMax;
            float lifeMax = Data.self.pets[temSelectNum].buffs[0].numBase + Data.self.pets[temSelectNum].buffs[0].numAddWithLevel * 15 + 200;
            float lifeCur = Data.self.pets[temSelectNum].buffs[0].numBase + Data.self.pets[temSelectNum].buffs[0].numAddWithLevel * petLevel_Int;
            if (Data.self.isCurNew)
                lifeCur = lifeCur * 1.1f;
            Life.fillAmount = lifeCur / lifeMax;

            PassivityAbility.text = skillDscs[temSelectNum].passivity.ToString();
            InitiativeAbility.text = skillDscs[temSelectNum].initiative.ToString();
        }

        /// <summary>
        /// Rank badges are indexed by pet, not by level, so Ranks needs one entry per pet.
        /// </summary>
        void ShowRank(int petI)
        {
            for (int i = 0; i < Ranks.Length; i++)
            {
                Ranks[i].gameObject.SetActive(false);
            }
            Ranks[petI].gameObject.SetActive(true);
        }


    }
}
