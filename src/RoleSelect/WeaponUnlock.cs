/*
 * Plays a weapon-unlock animation by scaling the first child to full size, later enabling its
 * DoScaleMove component, then clearing and saving the unlock flag and hiding itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace RoleSelect
{
    public class WeaponUnlock : MonoBehaviour
    {

        Transform WeaponImg;

        // Use this for initialization
        void Start()
        {
            WeaponImg = transform.GetChild(0);
            StartCoroutine(Move());
        }

        IEnumerator Move()
        {
            // SetUpdate(true) runs the tween on unscaled time, so it still plays while
            // Time.timeScale is zero.
            WeaponImg.DOScale(Vector3.one, 1f).SetUpdate(true);
            yield return new WaitForSeconds(2.5f);
            WeaponImg.GetComponent<DoScaleMove>().enabled = true;
            yield return new WaitForSeconds(1.0f);

            //武器解锁
            Data.self.saveIsWeaponUnlock = false;
            Data.self.SetSaveData();

            gameObject.SetActive(false);
        }
    }
}
