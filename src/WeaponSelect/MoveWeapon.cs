/*
 * Shows the current player's weapon models as a horizontal carousel. OnEnable spawns one instance
 * per prefab under Parents, picks a starting weapon and calls ShowWeapon. ShowWeapon tweens
 * WeaponTF to that slot's offset, sets its effects from owned state and level, and writes the
 * choice back to Data.self as the player's weaponI. The arrow buttons and horizontal drags step
 * through the slots with wrap-around, and OnDisable destroys the spawned instances.
 */
namespace WeaponSelect {
    using System;
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.EventSystems;

    public class MoveWeapon : MonoBehaviour
    {
        /// <summary>
        /// Holds the spawned instances. CloneWeapon writes one per prefab, so a player's prefab
        /// count must not exceed four.
        /// </summary>
        private Transform[] Weapons = new Transform[4];

        public Transform[] Parents;

        private int curPlayerI;

        private int curWeaponI;

        private float LastMousePositionX;

        public GameObject left, right;

        private Vector3 InitPos;

        public float moveTm;

        public float showMove;

        public RectTransform WeaponTF;

        public Transform[] WeaponTFs;

        private void Awake()
        {
            EventTriggerListener.Get(this.left).SetEventHandle(EnumTouchEventType.OnClick, this.selectLeft);

            EventTriggerListener.Get(this.right).SetEventHandle(EnumTouchEventType.OnClick, this.selectRight);

            // Starting anchored position; every slot offset is measured from it in steps of
            // showMove.
            this.InitPos = this.WeaponTF.anchoredPosition3D;
        }

        /// <summary>
        /// Instantiates each prefab of the current player into the matching Parents slot, keeping
        /// local transform values. It then sets renderer depth against the select panel and
        /// switches particles to unscaled time.
        /// </summary>
        private void CloneWeapon()
        {
            int length = UiMgr.Self.weaponSelectPanel.weaponPrefab[this.curPlayerI].WeaponPrefabs.Length;
            for (int i = 0; i < length; i++)
            {
                this.Weapons[i] =
                    UnityEngine.Object.Instantiate(UiMgr.Self.weaponSelectPanel.weaponPrefab[this.curPlayerI].WeaponPrefabs[i]) as Transform;
                this.Weapons[i].SetParent(this.Parents[i], false);



                UiDepth.self.SetChangeRendersDepth(
                    UiMgr.Self.weaponSelectPanel.GetComponent<RectTransform>(), this.Weapons[i].GetComponentsInChildren<Renderer>(true));
                UiMgr.Self.SetParticleUnscaleTime(this.Weapons[i].gameObject);
            }
        }

        /// <summary>
        /// Destroys the instances for the player cached in OnEnable. curPlayerI changes only in
        /// OnEnable, so the count matches what CloneWeapon created.
        /// </summary>
        private void DestoryWeaponClone()
        {
            int length = UiMgr.Self.weaponSelectPanel.weaponPrefab[this.curPlayerI].WeaponPrefabs.Length;
            for (int i = 0; i < length; i++)
            {
                if (this.Weapons[i].gameObject)
                {
                    UnityEngine.Object.Destroy(this.Weapons[i].gameObject);
                }
            }
        }

        /// <summary>
        /// Returns the highest index from 3 down to 1 that is not owned yet. If weapons 1 to 3 are
        /// all owned, it returns a random 0, 1 or 2, because integer Random.Range excludes its
        /// upper bound.
        /// </summary>
        private int GetBestWeaponI()
        {
            for (int i = 3; i > 0; i--)
            {
                if (!Data.self._savePlayers[Data.self.curPlayerI].saveWeapons[i].isHave)
                {
                    return i;
                }
            }
            return UnityEngine.Random.Range(0, 3);
        }

        private void hideWeapon()
        {
            for (int i = 0; i < this.WeaponTFs.Length; i++)
            {
                this.WeaponTFs[i].gameObject.SetActive(false);
            }
        }

        private void OnDisable()
        {
            this.DestoryWeaponClone();
        }

        /// <summary>
        /// Without IsCanPopUp, the saved weapon is shown. With it, player 3 gets weapon 1 or 3 at
        /// even odds, and other players get either the saved weapon or GetBestWeaponI at even odds.
        /// ShowWeapon saves whichever is picked.
        /// </summary>
        private void OnEnable()
        {
            curPlayerI = Data.self.curPlayerI;
            this.curWeaponI = (int) Data.self._savePlayers[this.curPlayerI].weaponI;
            this.CloneWeapon();
            if (!UiMgr.Self.IsCanPopUp)
            {
                this.ShowWeapon(this.curWeaponI);
            }
            else if (this.curPlayerI == 3)
            {
                if (UnityEngine.Random.Range(0, 100) < 50)
                {
                    this.ShowWeapon(1);
                }
                else
                {
                    this.ShowWeapon(3);
                }
            }
            else if (UnityEngine.Random.Range(0, 100) < 50)
            {
                this.ShowWeapon(this.curWeaponI);
            }
            else
            {
                this.ShowWeapon(this.GetBestWeaponI());
            }
        }

        /// <summary>
        /// Steps back one slot, or two for player 3. Below zero it wraps to the last slot and first
        /// jumps WeaponTF one showMove beyond it, so the tween slides back in from that side. With
        /// four slots, player 3 at index 1 goes to -1 and wraps to 3.
        /// </summary>
        public void selectLeft(GameObject _listener, object _args, params object[] _params)
        {
            this.WeaponTFs[this.curWeaponI].gameObject.SetActive(false);
            this.curWeaponI--;
            if (Data.self.curPlayerI == 3)
            {
                this.curWeaponI--;
            }
            if (this.curWeaponI < 0)
            {
                this.curWeaponI = this.WeaponTFs.Length - 1;
                this.WeaponTF.anchoredPosition3D =
                    new Vector3(this.InitPos.x - (this.showMove*this.WeaponTFs.Length), 0f, 0f);
            }
            this.ShowWeapon(this.curWeaponI);
        }

        /// <summary>
        /// Steps forward one slot, or two for player 3. Past the end it wraps to 0 (or 1 for player
        /// 3) after jumping WeaponTF one showMove before the first slot. With four slots, player 3
        /// alternates: 1 goes to 3, and 3 goes to 5, which wraps to 1.
        /// </summary>
        public void selectRight(GameObject _listener, object _args, params object[] _params)
        {
            this.WeaponTFs[this.curWeaponI].gameObject.SetActive(false);
            this.curWeaponI++;
            if (Data.self.curPlayerI == 3)
            {
                this.curWeaponI++;
            }
            if (this.curWeaponI > (this.WeaponTFs.Length - 1))
            {
                this.curWeaponI = 0;
                if (Data.self.curPlayerI == 3)
                {
                    this.curWeaponI++;
                }
                this.WeaponTF.anchoredPosition3D = new Vector3(this.InitPos.x + this.showMove, 0f, 0f);
            }
            this.ShowWeapon(this.curWeaponI);
        }

        /// <summary>
        /// Clears all effects, then shows them all for a weapon not yet owned, material effects
        /// only at levels 2 and 3, and all effects again from level 4. BtnCtl.ShowSuccess calls
        /// this after upgrades.
        /// </summary>
        public void SetWeaponEffects() {
            Transform weapon = this.Weapons[this.curWeaponI];
            int weaponLevel = (int) Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].weaponLevel;
            weapon.GetComponent<WeaponEffects>().ShowAllEffects(false);

            if (!Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].isHave)
                weapon.GetComponent<WeaponEffects>().ShowAllEffects(true);
            if ((weaponLevel >= 2) && (weaponLevel < 4))
                weapon.GetComponent<WeaponEffects>().ShowMaterialEffects(true);
            else if (weaponLevel >= 4) weapon.GetComponent<WeaponEffects>().ShowAllEffects(true);
        }

        /// <summary>
        /// The shared selection step for OnEnable, the arrows and drags. The tween targets
        /// InitPos.x minus showMove times the index, so slot 2 with showMove 400 ends 800 units
        /// left of the start, and SetUpdate(true) keeps it running independent of time scale.
        /// BtnCtl.Update detects the saved weaponI and refreshes its buttons.
        /// </summary>
        public void ShowWeapon(int num) {
            this.curWeaponI = num;
            this.hideWeapon();
            this.WeaponTFs[this.curWeaponI].gameObject.SetActive(true);
            UiMgr.Self.weaponSelectPanel.weaponInfo.backForthMove.Move();
            this.SetWeaponEffects();
            this.WeaponTF.DOAnchorPos3D(new Vector3(this.InitPos.x - (this.showMove*this.curWeaponI), 0f, 0f),
                this.moveTm, false).SetEase(Ease.Linear).SetUpdate(true);
            Data.self._savePlayers[this.curPlayerI].weaponI = this.curWeaponI;
            Data.self.SetSaveData();
            UiMgr.Self.setFightingPower();
        }

        /// <summary>
        /// Records the starting x from the single touch on Android, or from the mouse elsewhere.
        /// With several touches on Android, the old value is kept.
        /// </summary>
        public void SetBeginDrag(BaseEventData baseEventData)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.touchCount == 1)
                {
                    this.LastMousePositionX = Input.GetTouch(0).position.x;
                }
            }
            else
            {
                this.LastMousePositionX = Input.mousePosition.x;
            }
        }

        /// <summary>
        /// Compares x with the last recorded value on each drag event. A move of 100 units or more
        /// to the right selects the previous weapon; 100 or more to the left selects the next. The
        /// reference resets every event, so the 100 units must be covered between two consecutive
        /// drag events, not over the whole gesture.
        /// </summary>
        public void SetDrag(BaseEventData baseEventData)
        {
            float num = 0f;
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.touchCount == 1)
                {
                    Touch touch = Input.GetTouch(0);
                    Vector2 position = touch.position;
                    num = position.x - this.LastMousePositionX;
                    print(num);
                    if (num >= 100f)
                    {
                        this.selectLeft(base.gameObject, null, new object[0]);
                    }
                    else if (num <= -100f)
                    {
                        this.selectRight(base.gameObject, null, new object[0]);
                    }
                    this.LastMousePositionX = Input.GetTouch(0).position.x;
                }
            }
            else
            {
                num = Input.mousePosition.x - this.LastMousePositionX;
                if (num >= 100f)
                {
                    this.selectLeft(base.gameObject, null, new object[0]);
                }
                else if (num <= -100f)
                {
                    this.selectRight(base.gameObject, null, new object[0]);
                }
                this.LastMousePositionX = Input.mousePosition.x;
            }
        }
    }
}
