/*
 * Child component that, each frame while its GeneralEnemy is in Move and off melee cooldown, looks
 * for the player in front within the trigger range, draws a weighted melee attack and switches the
 * enemy to Attack.
 */
using UnityEngine;

public class GeneralEnemyAttack : MonoBehaviour
{

	private GeneralEnemy myEnemy;

	void Awake ()
	{
		// Searches this object and its parents, so the component can sit anywhere under the enemy.
		myEnemy = this.GetComponentInParent<GeneralEnemy> ();
	}

	/// <summary>
	/// 检测攻击状态
	/// </summary>
	private void setChoiceAttack ()
	{
		switch (myEnemy.CurStateEnum)
		{
		case GeneralEnemy.StateEnum.Move:
			if (myEnemy.NormalAttacks.Length > 0 && myEnemy.curNormalAttackCd <= 0)
			{
				Collider[] cols = Physics.OverlapSphere (myEnemy.bodyCenterV3, myEnemy.bodyRadius + myEnemy.AttackDistance * 0.5f, Data.self.playerLayerMask);
				foreach (Collider col in cols)
				{
					if (Vector3.Angle (col.transform.position - myEnemy.myTF.position, myEnemy.myTF.forward) < 90)
					{
						//攻击
						//设置攻击
						setSelectAttack ();
						//设置状态
						myEnemy.setChangeState (GeneralEnemy.StateEnum.Attack);
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Weighted draw over the enemy's melee attacks, writing the result to curAttackI.
	/// </summary>
	private void setSelectAttack ()
	{
		int thisRandomMultiple = UnityEngine.Random.Range (0, myEnemy.totalAttackMultiple);
		for (int i = 0; i < myEnemy.NormalAttacks.Length; i++)
		{
			if (myEnemy.NormalAttacks [i].multiple > thisRandomMultiple)
			{
				myEnemy.curAttackI = i;
				break;
			} else
			{
				thisRandomMultiple -= myEnemy.NormalAttacks [i].multiple;
			}
		}
	}

	void Update ()
	{
		setChoiceAttack ();
	}
}
