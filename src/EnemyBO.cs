/*
 * Holds an enemy's type and health values, which the enemy scripts fill through the setters.
 */
using UnityEngine;

public class EnemyBO:MonoBehaviour {

    /// <summary>
    /// The enum read by CarMoveAnimationHandler to choose firing and movement; enemyType below is a
    /// separate string.
    /// </summary>
    public Constant.EnemyType type;
    public LayerMask enemyLayer;
    
	private string enemyType;
	private int enemyMaxHealth;
	private int enemyCurrentHealth;
	private int enemyDeltaHealth;   
    private int enemyUnlockLevel;
	
	void OnEnable() {
		
	}
	
	public int getEnemyCurrentHealth () {
		return enemyCurrentHealth;
	}
	
	public void setEnemyCurrentHealth (int currHealth) {
		enemyCurrentHealth = currHealth;
	}
	
	public string getEnemyType() {
		return enemyType;
	}
	
	public void setEnemyType(string eType) {
		enemyType = eType;
	}
	
	public int getEnemyMaxHealth() {
		return enemyMaxHealth;
	}
	
	public void setEnemyMaxHealth(int maxHealth) {
		enemyMaxHealth = maxHealth;
	}
}
