/*
 * Shows the selected role's name, level, fighting power, life and defense bars, rank badge and
 * skill, all read from saved data by setRoleProperty. It runs on enable, from the BackForthMove
 * callback, and from Update when the same role's level changes; a role switch alone does not
 * trigger Update. The evolved flag picks the new name and rank badge 3, and raises power, life and
 * defense by ten percent.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RoleSelect
{
    public class property : MonoBehaviour
    {
        [System.Serializable]
        public class TwoName
        {
            public string oldName;
            public string newName;
        }
        public Text Name;
        public Text level;
        public Text FightPower;
        public TwoName[] nameStr;
        public Transform[] Ranks;

        public Sprite[] SkillSprites;
        public string[] SkillNames;

        public Image Life;
        public Image Defense;
        public Image SkillImg;
        public Text SkillName;

        public Transform SkillTF;

        int RoleMaxlevel;
        /// <summary>
        /// Starts at -1 so the first comparison in Update differs until setRoleProperty has run.
        /// </summary>
        int curPlayerI = -1;
        int curPlayerLevel = -1;
        public BackForthMove backForthMove;

        void OnEnable()
        {
            // The callback is set again on every enable, so the data is refreshed just before each
            // role animation.
            backForthMove.SetAction(() =>
            {//动画之前设置新读取到的角色数据
                setRoleProperty();
            });
            setRoleProperty();
        }

        void Update()
        {
            {
                // Both conditions must hold: the level changed and the role index is still the
                // same one.
                if (curPlayerLevel != (int)Data.self._savePlayers[Data.self.curPlayerI].level
                    && curPlayerI == Data.self.curPlayerI)
                {
                    setRoleProperty();
                }
            }
        }

        void setRoleProperty()
        {
            curPlayerI = Data.self.curPlayerI;
            curPlayerLevel = (int)Data.self._savePlayers[curPlayerI].level;
            RoleMaxlevel = UiMgr.Self.PlayerProperty[curPlayerI].RoleMaxlevel;

            ShowRank(curPlayerI);
            if (!Data.self.isCurNew)
            {
                Name.text = nameStr[curPlayerI].oldName.ToString();
            }
            else
            {
                Name.text = nameStr[curPlayerI].newName.ToString();
            }

            level.text = curPlayerLevel.ToString() + "/" + "50";

            int tempfightPower = UiMgr.Self.playerStats[curPlayerI].FightingPower;
            if (Data.self.isCurNew)
            {
                // Example: 1000 becomes 1100. The int cast drops any fraction.
                tempfightPower = (int)(tempfightPower * 1.1f); //进化后的攻击力
            }
            FightPower.text = tempfightPower.ToString();

            // The extra 1000 keeps even a max-level bar below full. Example: base 500, 20 per
            // level, max 50 gives a max of 2500, so level 50 fills 1500/2500 = 0.6, or 0.66 when
            // evolved.
            int maxLife = Data.self.players[curPlayerI].maxHpBase + Data.self.players[curPlayerI].maxHpAddWithLevel * RoleMaxlevel + 1000;
            int currLife = Data.self.players[curPlayerI].maxHpBase + Data.self.players[curPlayerI].maxHpAddWithLevel * curPlayerLevel;
            if (Data.self.isCurNew)//进化后的血量属性的改变
            {
                currLife = (int)(currLife * 1.1f);
            }
            Life.fillAmount = (float)currLife / (float)maxLife;

            // The extra 50 plays the same role for defense, so the bar reaches full only if the
            // evolved bonus makes up the difference.
            float maxDefense = UiMgr.Self.PlayerProperty[curPlayerI].maxDefenseBase + UiMgr.Self.PlayerProperty[curPlayerI].DefenseAddWithLevel * RoleMaxlevel + 50f;
            float currDefense = UiMgr.Self.PlayerProperty[curPlayerI].maxDefenseBase + UiMgr.Self.PlayerProperty[curPlayerI].DefenseAddWithLevel * curPlayerLevel;
            if (Data.self.isCurNew)//进化后的防御属性的改变
            {
                currDefense = currDefense * 1.1f;
            }
            Defense.fillAmount = currDefense / maxDefense;

            SkillTF.gameObject.SetActive(true);
            SkillImg.sprite = SkillSprites[curPlayerI];
            SkillName.text = SkillNames[curPlayerI].ToString();
        }

        void ShowRank(int playerI)
        {
            for (int i = 0; i < Ranks.Length; i++)
            {
                Ranks[i].gameObject.SetActive(false);
            }
            if (Data.self.isCurNew)
            {
                // The evolved form shows badge 3 for any role. Otherwise the badge index equals
                // the role number, so Ranks needs an entry per role.
                Ranks[3].gameObject.SetActive(true);
            }
            else
            {
                Ranks[playerI].gameObject.SetActive(true);
            }
        }
    }
}
