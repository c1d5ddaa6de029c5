/*
 * Sets health from a 30-entry table indexed by Constant.CURRENT_LEVEL and starts a car-style move
 * animation; level 9 gives 500, level 19 gives 650, levels 0 to 8 give 0, and any level above 29
 * is out of range.
 */
using UnityEngine;

public class TrainHooperLauncherScript : EnemyCollisionScript
{
    public int unlockLevel = 13;

    public int cashGained = 650;

    private int[] TRAIN_HOOPER_HEALTH_UPGRADE = new int[] { 0, 0, 0, 0, 0, 0, 0, 0, 0, 500, 500, 500, 500, 500, 500, 500, 500, 500, 600, 650, 700, 750, 750, 750, 750, 760, 780, 780, 800, 800 };

    public override void setEnemyStats()
    {
        EnemyBO enemyBO = base.GetComponent<EnemyBO>();
        int currLevel = Constant.CURRENT_LEVEL;
        enemyBO.setEnemyMaxHealth(this.TRAIN_HOOPER_HEALTH_UPGRADE[currLevel]);
        enemyBO.setEnemyCurrentHealth(this.TRAIN_HOOPER_HEALTH_UPGRADE[currLevel]);
        base.GetComponent<CarMoveAnimationHandler>().StartMoveAnimation();
    }
}
