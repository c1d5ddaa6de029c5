/*
 * Sets a helicopter's health for the current level and starts its movement through
 * CarMoveAnimationHandler.
 */
using UnityEngine;

public class HelicopterScript : EnemyCollisionScript {

	public int unlockLevel = 10;
	public int cashGained = 800;

	/// <summary>
	/// Zero up to level 5; level 6 gives 200 and level 9 gives 260; with 30 entries, levels 0 to 29
	/// are valid.
	/// </summary>
	int[] HELICOPTER_HEALTH_UPGRADE = new int[]{0,0,0,0,0,0,200,220,240,260,270,280,290,300,300,300,310,320,330,340,350,360,370,370
		,370,370,370,370,370,370};
	public override void setEnemyStats(){
		EnemyBO enemyBo = GetComponent<EnemyBO>();
		int lvl = Constant.CURRENT_LEVEL;
		enemyBo.setEnemyMaxHealth(HELICOPTER_HEALTH_UPGRADE[lvl]);
		enemyBo.setEnemyCurrentHealth(HELICOPTER_HEALTH_UPGRADE[lvl]);
		GetComponent<CarMoveAnimationHandler>().StartMoveAnimation();
	}

}
