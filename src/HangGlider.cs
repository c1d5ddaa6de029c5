/*
 * Gives a hang glider its health for the current level and starts a 20-second drift toward a point
 * 1000 units left of and 150 below its local position.
 */
using UnityEngine;

public class HangGlider : EnemyCollisionScript {

	public int unlockLevel = 4;
	public int cashGained = 350;
	int[] HANGGLIDER_HEALTH_UPGRADE = new int[]{0,0,0,30,40,50,60,70,80,90,110,120,130,140,150,160,170,180,190,200
		,200,200,200,200,200,200,200,200,200,200};
	public override void setEnemyStats(){
		EnemyBO enemyBo = GetComponent<EnemyBO>();
		int lvl = Constant.CURRENT_LEVEL;
		// The table is indexed by level, so levels 0 to 29 are valid; level 10 gives 110.
		enemyBo.setEnemyMaxHealth(HANGGLIDER_HEALTH_UPGRADE[lvl]);
		enemyBo.setEnemyCurrentHealth(HANGGLIDER_HEALTH_UPGRADE[lvl]);
		iTween.MoveTo(gameObject,new Vector3(gameObject.transform.localPosition.x - 1000, gameObject.transform.localPosition.y - 150, 0),20);

	}


}
