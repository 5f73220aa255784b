/*
 * Fills the info card for the current player's equipped weapon: name, rank badge, stage text,
 * fighting power, an attack bar, and two skill icons and names. setRoleProperty reads Data.self
 * and UiMgr and writes all of it. It runs on enable, from the action handed to backForthMove, and
 * from Update. Update calls it when the player changes, or when the equipped weapon's level or
 * owned flag changes. The cached fields hold what was last drawn.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

namespace WeaponSelect
{
    public class WeaponInfo : MonoBehaviour
    {
        [System.Serializable]
        public class WeaponSkillNames
        {
            public string FirstSkillName;
            public string SecondSkillName;
        }

        [System.Serializable]
        public class PlayerSkillName
        {
            public string DefaultName;
            public WeaponSkillNames[] weaponSkillNames;
        }
        /// <summary>
        /// Indexed as [player].weaponSkillNames[weapon - 1]; weapon 0 has no skills and so no
        /// entry.
        /// </summary>
        public PlayerSkillName[] playerSkillName;
        [System.Serializable]
        public class Name
        {
            public string[] nameStr;
        }
        /// <summary>
        /// Names[player].nameStr[weapon] is the weapon name shown.
        /// </summary>
        public Name[] Names;
        public Text nameText;
        public Text StageI;
        public Text PowerText;
        public Transform[] Ranks;
        public Image skill;
        public Sprite zeroWeapon;
        public Image[] SkillImgs;
        public Text[] SkillNames;
        public Transform[] circleTFs;
        private int  curPlayerI = -1;
        private int curWeaponI = -1;
        private int curWeaponLevel = -1;
        private bool isHave = false;
        public BackForthMove backForthMove;

        private void OnEnable()
        {
            backForthMove.SetAction(() =>
            {
                setRoleProperty();
            });
            setRoleProperty();

        }
        void Update()
        {
            // Redraws on a player change, or on a level or owned change of the same weapon.
            // Switching to another weapon of the same player fails the last test, so that case is
            // not caught here.
            if (curPlayerI != Data.self.curPlayerI ||
                ((curWeaponLevel != Data.self._savePlayers[Data.self.curPlayerI].saveWeapons[Data.self._savePlayers[Data.self.curPlayerI].weaponI].weaponLevel
                || isHave != Data.self._savePlayers[curPlayerI].saveWeapons[Data.self._savePlayers[curPlayerI].weaponI].isHave)
                && curWeaponI == Data.self._savePlayers[curPlayerI].weaponI))
            {
                setRoleProperty();
            }
        }
        private void setRoleProperty()
        {
            curPlayerI = Data.self.curPlayerI;
            curWeaponI = Data.self._savePlayers[curPlayerI].weaponI;
            curWeaponLevel = Data.self._savePlayers[curPlayerI].saveWeapons[Data.self._savePlayers[curPlayerI].weaponI].weaponLevel;
            isHave = Data.self._savePlayers[curPlayerI].saveWeapons[Data.self._savePlayers[curPlayerI].weaponI].isHave;
            ShowRank(curWeaponI);
            SetWeaponStage();
            nameText.text = Names[curPlayerI].nameStr[curWeaponI];

            int allNum = UiMgr.Self.playerStats[curPlayerI].FightingPower;
            PowerText.text = allNum.ToString();

            // The bar's maximum is the attack at level 5 plus 50. With base 100 and 20 per level,
            // that is 100 + 100 + 50 = 250.
            float totalAttack = Data.self.players[curPlayerI].weapons[curWeaponI].attackBase + Data.self.players[curPlayerI].weapons[curWeaponI].attackAddWithLevel * 5 + 50;
            // The attack at the current level. With the numbers above at level 3 this is 160,
            // which fills 160/250 = 0.64 of the bar.
            float ownAttack = Data.self.players[curPlayerI].weapons[curWeaponI].attackBase + Data.self.players[curPlayerI].weapons[curWeaponI].attackAddWithLevel * curWeaponLevel;

            if (Data.self.isCurNew)
            {
                // isCurNew adds 10% and truncates to a whole number: 160 becomes 176, and the bar
                // fills to 0.704.
                ownAttack = (int)(ownAttack * 1.1f);
            }
            skill.fillAmount = ownAttack / totalAttack;

            // Weapon 0 shows the placeholder sprite, no circles and empty names. Other weapons
            // index the skill tables with weapon - 1.
            if (curWeaponI == 0)
            {
                SkillImgs[0].sprite = zeroWeapon;
                SkillImgs[1].sprite = zeroWeapon;
                for (int i = 0; i < circleTFs.Length; i++)
                {
                    circleTFs[i].gameObject.SetActive(false);
                }
                SkillNames[0].text = string.Empty;
                SkillNames[1].text = string.Empty;
            }
            else
            {
                for (int i = 0; i < circleTFs.Length; i++)
                {
                    circleTFs[i].gameObject.SetActive(true);
                }
                SkillImgs[0].sprite = UiMgr.Self.gamePanel.playerSkillSprite[curPlayerI].weaponSkillSprite[curWeaponI - 1].FirstSkillSprite;
                SkillImgs[1].sprite = UiMgr.Self.gamePanel.playerSkillSprite[curPlayerI].weaponSkillSprite[curWeaponI - 1].SecondSkillSprite;
                SkillNames[0].text = playerSkillName[curPlayerI].weaponSkillNames[curWeaponI - 1].FirstSkillName;
                SkillNames[1].text = playerSkillName[curPlayerI].weaponSkillNames[curWeaponI - 1].SecondSkillName;
            }
        }
        private void ShowRank(int weaponI)
        {
            for (int i = 0; i < Ranks.Length; i++)
            {
                Ranks[i].gameObject.SetActive(false);
            }
            // Ranks holds one badge per weapon index. All are hidden, then only this weapon's
            // badge is shown.
            Ranks[weaponI].gameObject.SetActive(true);
        }
        private void SetWeaponStage()
        {
            // A level outside 1 to 5 leaves the previous text in place. Weapon 0 always shows the
            // fifth stage, whatever its level.
            switch (curWeaponLevel)
            {
                case 1: StageI.text = "一段"; break;
                case 2: StageI.text = "二段"; break;
                case 3: StageI.text = "三段"; break;
                case 4: StageI.text = "四段"; break;
                case 5: StageI.text = "五段"; break;
            }
            if (curWeaponI == 0)
            {
                StageI.text = "五段";
            }
        }
    }
}
