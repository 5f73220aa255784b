/*
 * Plain serializable data with pet upgrade cost parameters and a level cap, and no behaviour.
 */
using UnityEngine;
using LitJson;

[System.Serializable]
public class upPetNeedCost {
	public int coinBase;
	public int coinAddWithLevel;
	public int petFoodBase;
	public int diamondBase;
	public float costCliff;
	public int maxLevel;
}
