/*
 * Reads health from a 30-entry table by Constant.CURRENT_LEVEL and starts a car-style move
 * animation; level 9 gives 500, level 11 gives 200, and any level above 29 is out of range.
 */
using UnityEngine;

public class TankScript : EnemyCollisionScript
{
    public int unlockLevel = 7;

    public int cashGained = 650;

    private int[] TANK_HEALTH_UPGRADE = new int[] { 0, 0, 0, 0, 0, 0, 0, 0, 0, 500, 500, 200, 500, 500, 500, 500, 500, 500, 500, 510, 520, 530, 540, 550, 550, 550, 550, 550, 550, 550 };

    public override void setEnemyStats()
    {
        EnemyBO enemyBO = base.GetComponent<EnemyBO>();
        int currLevel = Constant.CURRENT_LEVEL;
        enemyBO.setEnemyMaxHealth(this.TANK_HEALTH_UPGRADE[currLevel]);
        enemyBO.setEnemyCurrentHealth(this.TANK_HEALTH_UPGRADE[currLevel]);
        base.GetComponent<CarMoveAnimationHandler>().StartMoveAnimation();
    }
}
