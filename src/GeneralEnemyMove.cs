/*
 * Every frame, once the parent GeneralEnemy has spawned, sets its movement mode from its state. A
 * frozen enemy stops. A large z gap to the target switches on chasing toward it. A retreating
 * enemy keeps going until it is far enough away. Otherwise the enemy picks its own mode. All state
 * lives on the parent enemy.
 */
using UnityEngine;

public class GeneralEnemyMove : MonoBehaviour{
    private GeneralEnemy myEnemy;

    private void Awake() {
        this.myEnemy = GetComponentInParent<GeneralEnemy>();
    }

    private void setSelectMove() {
        if (!this.myEnemy.isBorned)
            return;

        if (this.myEnemy.curDebuffType == DeBuff.Forzen) {
            if (this.myEnemy.curMoveMode != GeneralEnemy.MoveMode.Stop)
                this.myEnemy.curMoveMode = GeneralEnemy.MoveMode.Stop;
        }
        else {
            // Chasing starts once the z gap reaches MaxSearchTargetDistance: a gap of 12 with a
            // maximum of 10 sets it; nothing here clears it.
            if (Mathf.Abs(this.myEnemy.targetTF.position.z - this.myEnemy.myTF.position.z) >= this.myEnemy.MaxSearchTargetDistance && !this.myEnemy.isSearchForTarget)
                this.myEnemy.isSearchForTarget = true;

            // Chasing overrides retreat: the mode follows the sign of the z gap, Right when the
            // target is ahead.
            if (this.myEnemy.isSearchForTarget)
                this.myEnemy.curMoveMode = this.myEnemy.targetTF.position.z > this.myEnemy.myTF.position.z ? GeneralEnemy.MoveMode.Right : GeneralEnemy.MoveMode.Left;
            else if (this.myEnemy.isRetreat) {
                // Retreat ends when the gap reaches RetreatDistance, and mode choice passes back
                // to the enemy that same frame.
                if (Mathf.Abs(this.myEnemy.targetTF.position.z - this.myEnemy.myTF.position.z) >= this.myEnemy.RetreatDistance) {
                    this.myEnemy.isRetreat = false;
                    this.myEnemy.choiceMoveMode();
                }
            }
            else
                this.myEnemy.choiceMoveMode();
        }
    }

    void Update() {
        this.setSelectMove();
    }
}
