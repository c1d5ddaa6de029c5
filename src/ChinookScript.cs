/*
 * Sets a Chinook enemy's health for the current level and starts its MoveAnimationHandler
 * movement.
 */
using UnityEngine;

public class ChinookScript : EnemyCollisionScript {

	public int unlockLevel = 19;
	public int cashGained = 800;
	
	/// <summary>
	/// Indexed by Constant.CURRENT_LEVEL, 30 entries. Levels 0–8 give 0, level 9 gives 200 and
	/// level 16 gives 750.
	/// </summary>
	int[] CHINOOK_HEALTH_UPGRADE = new int[] {
		0,	0,   0,	  0,		
		0,	   0,	  0,   0,
		0,   200,   200,	220,
		230,   250,   300,   330,
		750, 	750,  750,   750,
		750,   760,   770,   780,
		780,   800,   800,   1000,
		1000,  1000	};
	
	public override void setEnemyStats() {
		EnemyBO boObj = GetComponent<EnemyBO>();
		int currLevel = Constant.CURRENT_LEVEL;
		boObj.setEnemyMaxHealth(CHINOOK_HEALTH_UPGRADE[currLevel]);
		boObj.setEnemyCurrentHealth(CHINOOK_HEALTH_UPGRADE[currLevel]);
		GetComponent<MoveAnimationHandler>().StartMoveAnimation();
	}
}
