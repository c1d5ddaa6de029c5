/*
 * Cannon enemy. setEnemyStats sets max and current health from a table indexed by
 * Constant.CURRENT_LEVEL, then starts the move animation.
 */
using UnityEngine;

public class CannonBallLauncherScript : EnemyCollisionScript 
{
	public GameObject cannonBall;

    public int unlockLevel = 22;
    public int cashGained = 800;

    /// <summary>
    /// The table has 30 entries, for levels 0–29: levels 0–8 give 0, level 9 gives 500 and level 29
    /// gives 1000.
    /// </summary>
    int[] CANNON_HEALTH_UPGRADE = new int[] { 0, 0, 0, 0, 0, 0, 0, 0, 0,500, 500, 500, 500, 500, 550, 600,600, 650, 850,850,900,900,920,920,920,950,950,1000,1000,1000 };

    public override void setEnemyStats()
    {
        EnemyBO enemyBO = GetComponent<EnemyBO>();
        int currLevel = Constant.CURRENT_LEVEL;

        enemyBO.setEnemyMaxHealth(CANNON_HEALTH_UPGRADE[currLevel]);
        enemyBO.setEnemyCurrentHealth(CANNON_HEALTH_UPGRADE[currLevel]);
		GetComponent<MoveAnimationHandler>().StartMoveAnimation();
	}
}
