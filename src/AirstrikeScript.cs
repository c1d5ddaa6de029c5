/*
 * Launches an air strike. Start creates a pool of missiles. Each launchStrike call spawns one
 * pooled missile for every object tagged "enemy", plus four to seven missiles aimed at random
 * points.
 */
using UnityEngine;

public class AirstrikeScript : MonoBehaviour 
{	
	private const int MAX_STRIKE_COUNT = 8;
	private int RANDOM_STRIKE_COUNT;
	
	private GameObject[] EnemyTanks;	
	private GameObject PlayerTank;
	
	[SerializeField]
	private AirstrikeMissileScript MissilePrefab;
	
	private Vector3[] bombSpawnPos = new Vector3[]{new Vector3(0, 650, -10), new Vector3(700, 650, -10), new Vector3(0, -150, -10), new Vector3(700, -150, -10)};
	
	void Start()
	{	
		// The pool must exist before launchStrike spawns from it.
		ObjectPoolExtensions.CreatePool(MissilePrefab); 
	}
	
	// launching strike from above
	public void launchStrike()
	{
		Debug.Log("Air strike launched");
		// finding Enemy Tanks and Player
		EnemyTanks = GameObject.FindGameObjectsWithTag("enemy");		
		PlayerTank = GameObject.FindGameObjectWithTag("Hero");
		
		// creating a bomb for each enemy tank
		foreach(GameObject enemy in EnemyTanks)
		{
			AirstrikeMissileScript missile = ObjectPool.Spawn(MissilePrefab, new Vector3(0, 600, -10));
			missile.launchMissile(enemy, false);
		}

		// for random
		RANDOM_STRIKE_COUNT = Random.Range(4,8);
		// The int form of Random.Range excludes its upper bound, so 4 to 7 extra missiles fly; the
		// spawn point cycles through bombSpawnPos, e.g. a = 5 uses index 1, (700, 650, -10).
		for(int a = 0; a < RANDOM_STRIKE_COUNT; a++)
		{
			AirstrikeMissileScript missile = ObjectPool.Spawn(MissilePrefab, bombSpawnPos[a % bombSpawnPos.Length]);
			GameObject randomTarget = new GameObject();
			
			// Each random missile aims at a new empty GameObject placed at x 200–599, y 200–299.
			randomTarget.transform.position = new Vector3(Random.Range(200, 600), Random.Range(200, 300), -2);
			
			missile.launchMissile(randomTarget, true);
		}
	}
}
