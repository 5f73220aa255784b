/*
 * Ties a skill effect to the weapon equipped when it was enabled: it hides once that weapon index
 * changes, and it is destroyed when the weapon select panel sets DestoryParticle or is inactive.
 */
using UnityEngine;

public class AutoDestorySkillEffects : MonoBehaviour {
    int curWeaponI;

    void OnEnable()
    {
        curWeaponI = (int)Data.self._savePlayers[Data.self.curPlayerI].weaponI;
    }

    void Update () {
        if (curWeaponI != (int)Data.self._savePlayers[Data.self.curPlayerI].weaponI)
        {
            gameObject.SetActive(false);
        }
        if (UiMgr.Self.weaponSelectPanel.DestoryParticle || !UiMgr.Self.weaponSelectPanel.gameObject.activeSelf)
        {
            Destroy(this.gameObject);
        }
	}
}
