/*
 * Grabs the nearest eligible enemy. When the object is enabled, it waits 0.6 seconds and then
 * chooses an enemy. If it finds one, it puts that enemy into a grab state and parents it under the
 * first child. If it finds none, it disables itself. Update releases the enemy and recycles the
 * object once the animation is 90% through.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class GrabEnemy: MonoBehaviour //扔近战敌人
{
	[NonSerialized]
	public Biont targetEnemy;
	private Animator animator;
	private AnimatorStateInfo stateInfo;
	void Awake()
	{
		animator = GetComponentInChildren<Animator>();
	}
	void OnEnable()
	{
		StartCoroutine(DelayGrab());
	}
	/// <summary>
	/// Passing false keeps the enemy's local transform values, so it takes its position relative to
	/// the holder rather than staying put in the world.
	/// </summary>
	IEnumerator DelayGrab()
	{
		yield return new WaitForSeconds(0.6f);
		targetEnemy = GetAttackModeMinDistanceWithEnemyInAttackDistance();
		if(targetEnemy != null)
		{
			targetEnemy.GetComponent<NormalEnemy>().SetGrabState();
			targetEnemy.myTF.SetParent(transform.GetChild(0), false);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	void OnDisable()
	{
		// Destroys whatever is still held under the first child when the object is disabled.
		if(transform.GetChild(0).childCount > 0)
		{
			Destroy(transform.GetChild(0).GetChild(0).gameObject);
		}
	}
	void Update()
	{
		stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		if(stateInfo.normalizedTime >= 0.9f)
		{
			if(transform.GetChild(0).childCount > 0)
			{
				targetEnemy.GetComponent<NormalEnemy>().SetOverGrab();
			}
			targetEnemy = null;
			Pool.SetRecycleOrDestroy(gameObject);
		}
	}
	Biont GetAttackModeMinDistanceWithEnemyInAttackDistance() //范围大小，敌人进入战斗
	{
		// Starting from the largest int means the first qualifying enemy always becomes the
		// initial best.
		float distance = int.MaxValue;
		Biont target = null;
		for(int i = 0; i < Data.self.curAttackModeEnemyBionts.Count; i++)
		{
			Biont enemy = Data.self.curAttackModeEnemyBionts[i];
			// An angle under 90 degrees means the enemy is in the half-space in front of the
			// player.
			if(Vector3.Angle(enemy.myTF.position - Player.self.myTF.position, Player.self.myTF.forward) < 90)
			{
				if(!enemy.GetComponent<NormalEnemy>().IsNearTheDoors())
				{
					float tempDis = Vector3.Distance(Player.self.myTF.position, enemy.myTF.position);
					// For example, with a bodyRadius of 1, only enemies within 4 units qualify.
					if(tempDis < distance && tempDis <= Player.self.bodyRadius + 3) //进攻范围
					{
						distance = tempDis;
						target = enemy;
					}
				}
			}
		}
		return target;
	}
}
