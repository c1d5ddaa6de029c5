/*
 * Gives this enemy a fixed 100 maximum and current health at every level, then starts its move
 * animation.
 */
using UnityEngine;

public class TrainHooperBusScript : EnemyCollisionScript
{
    public int unlockLevel = 15;

    public int cashGained = 650;

    public override void setEnemyStats()
    {
        EnemyBO enemyBO = base.GetComponent<EnemyBO>();
        enemyBO.setEnemyMaxHealth(100);
        enemyBO.setEnemyCurrentHealth(100);
        base.GetComponent<MoveAnimationHandler>().StartMoveAnimation();
    }
}
