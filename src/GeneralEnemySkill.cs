/*
 * Caches the GeneralEnemy found on this object or a parent when the component wakes.
 */
using UnityEngine;

public class GeneralEnemySkill : MonoBehaviour {
    private GeneralEnemy myEnemy;

    private void Awake() {
        this.myEnemy = GetComponentInParent<GeneralEnemy>();
    }


    private void setChoiceSkill() {

    }


    void Update () {
	
	}
}
