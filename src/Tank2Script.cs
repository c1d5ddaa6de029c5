/*
 * Sets this tank's maximum and current health from a per-level table indexed by
 * Constant.CURRENT_LEVEL, then starts its move animation; level 12 gives 520, levels 0 to 8 give
 * 0, and any level above 29 is out of range.
 */
using UnityEngine;

public class Tank2Script : EnemyCollisionScript
{
    public GameObject bomb;

    public int unlockLevel = 16;

    public int cashGained = 800;

    private int[] TANK_HEALTH_UPGRADE = new int[] { 0, 0, 0, 0, 0, 0, 0, 0, 0, 500, 500, 510, 520, 530, 540, 550, 560, 550, 570, 600, 600, 610, 620, 650, 700, 700, 700, 700, 700, 700 };

    public override void setEnemyStats()
    {
        EnemyBO enemyBO = base.GetComponent<EnemyBO>();
        int currLevel = Constant.CURRENT_LEVEL;
        enemyBO.setEnemyMaxHealth(this.TANK_HEALTH_UPGRADE[currLevel]);
        enemyBO.setEnemyCurrentHealth(this.TANK_HEALTH_UPGRADE[currLevel]);
        base.GetComponent<MoveAnimationHandler>().StartMoveAnimation();
    }
}
