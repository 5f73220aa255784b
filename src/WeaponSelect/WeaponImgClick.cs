/*
 * Drives the row of weapon thumbnails on the weapon select screen. Clicking a child button asks
 * the panel's moveWeapon to show a weapon index. The equipped weapon's thumbnail is raised with a
 * DOTween move and its first child is switched on. Sprites come from the weapons table for the
 * current player. Update polls Data.self for a change of player or equipped weapon and redraws.
 * The start positions captured in Awake let each redraw reset every thumbnail first. Player 3 uses
 * only two thumbnails, mapped to weapons 1 and 3.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

namespace WeaponSelect
{
    public class WeaponImgClick : MonoBehaviour
    {
        /// <summary>
        /// -1 means nothing has been drawn yet. Update compares these against the saved data to
        /// spot changes.
        /// </summary>
        private int curPlayerI = -1;
        private int curWeaponI = -1;

        private int childCount;
        private Button[] WeaponBtns;
        public Image[] WeaponImg;
        private Vector3[] InitPoss;

        [System.Serializable]
        public class Weapons
        {
            public Sprite[] WeaponImgs;
        }
        public Weapons[] weapons;
        public int TopPosY;
        public float moveTime;

        private void Awake()
        {
            childCount = transform.childCount;
            WeaponBtns = new Button[childCount];
            InitPoss = new Vector3[childCount];
            // Expects one WeaponImg per child button, in the same order. InitPoss keeps the layout
            // so InitAllWeaponImg can put each image back.
            for (int i = 0; i < childCount; i++)
            {
                WeaponBtns[i] = transform.GetChild(i).GetComponent<Button>();
                InitPoss[i] = WeaponImg[i].GetComponent<RectTransform>().anchoredPosition3D;
                // A separate copy, so the index can be remapped for player 3 without touching the
                // loop counter.
                int weaponI = i;
                if (Data.self.curPlayerI == 3)
                {
                    // For player 3, button 0 selects weapon 1 and any other button selects weapon
                    // 3. This is set only in Awake, so it follows the player current at that time.
                    weaponI = i == 0 ? 1 : 3;
                }
                EventTriggerListener.Get(
                    WeaponBtns[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, SelectWeapon, weaponI);

            }
        }
        private void OnEnable()
        {
            SetWeaponImg();
            // The tutorial runs once: its flag is saved before it starts, so reopening the panel
            // does not repeat it. It only runs for players below 3.
            if (UiMgr.Self.isShowWeaponTeach && !Data.self.saveIsTeachWeaponSelect && Data.self.curPlayerI < 3)
            {
                Data.self.saveIsTeachWeaponSelect = true;
                Data.self.SetSaveData();
                Data.self.SetPlayEffectAC(UiMgr.Self.weaponSelectPanel.SelectWeaponAudio);
                UiMgr.Self.teachPanel.SetStartTeach(TeachPanel.TeachEnum.WeaponFreeAdvance);
            }
        }
        private void SetWeaponImg()
        {
            curPlayerI = Data.self.curPlayerI;
            curWeaponI = Data.self._savePlayers[curPlayerI].weaponI;
            for (int i = 0; i < WeaponImg.Length; i++)
            {
                // weapons[curPlayerI].WeaponImgs needs at least WeaponImg.Length sprites.
                WeaponImg[i].sprite = weapons[curPlayerI].WeaponImgs[i];
            }
            ShowOneImg();
        }
        void Update()
        {
            if (curPlayerI != Data.self.curPlayerI || curWeaponI != Data.self._savePlayers[Data.self.curPlayerI].weaponI)
            {
                ShowOneImg();
            }
        }
        void SelectWeapon(GameObject _listener, object _args, params object[] _params)
        {
            // The weapon index bound in Awake arrives as the first extra parameter.
            int i = (int)_params[0];
            UiMgr.Self.weaponSelectPanel.moveWeapon.ShowWeapon(i);
            UiMgr.Self.teachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.WeaponFreeAdvance);
        }
        void InitAllWeaponImg()
        {
            for (int i = 0; i < childCount; i++)
            {
                // DOKill stops any move still running, so the tween cannot overwrite the reset
                // position.
                WeaponImg[i].GetComponent<RectTransform>().DOKill();
                WeaponImg[i].GetComponent<RectTransform>().anchoredPosition3D = InitPoss[i];
                WeaponImg[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        private void ShowOneImg()
        {
            curPlayerI = Data.self.curPlayerI;
            curWeaponI = Data.self._savePlayers[curPlayerI].weaponI;
            InitAllWeaponImg();
            if (curPlayerI < 3)
            {
                // SetUpdate(true) runs the tween on unscaled time, so it still moves while
                // timeScale is 0.
                WeaponImg[curWeaponI].
                    GetComponent<RectTransform>().DOLocalMoveY(TopPosY, moveTime).SetUpdate(true);
                WeaponImg[curWeaponI].transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                // Player 3 has two thumbnails: weapons 0 to 2 use thumbnail 0, and weapon 3 uses
                // thumbnail 1. For example, weapon 1 maps to 0 and weapon 3 maps to 1.
                int i = curWeaponI < 3 ? 0 : 1;
                WeaponImg[i].
                    GetComponent<RectTransform>().DOLocalMoveY(TopPosY, moveTime).SetUpdate(true);
                WeaponImg[i].transform.GetChild(0).gameObject.SetActive(true);
            }
        }
    }
}
