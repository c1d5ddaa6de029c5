/*
 * Sets a car enemy's health for the current level and then starts its movement.
 */
using UnityEngine;

public class CarScript : EnemyCollisionScript {
	public int unlockLevel = 1;
	public int cashGained = 500;
	
	/// <summary>
	/// Indexed by Constant.CURRENT_LEVEL, 30 entries for levels 0–29. For example, level 1 gives
	/// 130 health.
	/// </summary>
	int[] CAR_HEALTH_UPGRADE = new int[] {
	0,		130,140,150,160,		170,180,190,200,		200,200,200,200,		200,200,200,220,
	220,250,250,250,250,250,		200,200,200,200,200,200,200 	};
	
	public override void setEnemyStats() {
		EnemyBO boObj = GetComponent<EnemyBO>();
		int currLevel = Constant.CURRENT_LEVEL;
		// Max and current health are set to the same value, so the car starts at full health.
		boObj.setEnemyMaxHealth(CAR_HEALTH_UPGRADE[currLevel]);
		boObj.setEnemyCurrentHealth(CAR_HEALTH_UPGRADE[currLevel]);
		GetComponent<CarMoveAnimationHandler>().StartMoveAnimation();
	}
}
