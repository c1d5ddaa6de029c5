/*
 * Spawns bikes, cars and hang gliders for the level. Start runs three coroutines side by side, one
 * per type, each creating current level × 7 instances, one every 1.2 seconds. Every instance is
 * placed at a random entry of the two position tables and activated. After a 1.2-second wait it
 * starts moving and is set to 100 health through EnemyBO.
 */
using UnityEngine;
using System.Collections;

public class EnemySpawnerScript : MonoBehaviour
{
    int particleAmountSpawning = 10;
    public int enemyTotalAmount;
    int particleCurrent;
    
    GameObject [] carArray;
    GameObject [] bikeArray;
    GameObject [] gliderArray;
    
    public int[] positionArray; 
    public int[] positionYArray;
    
    public GameObject enemyBike;
    public GameObject enemyCar;
    public GameObject enemyGlider;
    
    private float timer;
    public GameObject[] Enemies;
    
    private int position;
    
    void Start()
    {
        // Each array holds enemyTotalAmount slots while each coroutine fills
        // getTotalEnemyForCurrentLevel() of them, so enemyTotalAmount must be at least that count.
        bikeArray = new GameObject[enemyTotalAmount];
        carArray = new GameObject[enemyTotalAmount];
        gliderArray = new GameObject[enemyTotalAmount];
        
        StartCoroutine(createObjects(bikeArray, Constant.EnemyType.BIKER.ToString(), enemyBike, gameObject.transform, getTotalEnemyForCurrentLevel()));
        StartCoroutine(createObjects(carArray, Constant.EnemyType.CAR.ToString(), enemyCar, gameObject.transform, getTotalEnemyForCurrentLevel()));
        StartCoroutine(createObjects(gliderArray, Constant.EnemyType.HANGGLINDER.ToString(), enemyGlider, gameObject.transform, getTotalEnemyForCurrentLevel()));
    }
    
    IEnumerator createObjects(GameObject[] particlesArray, string type, GameObject enemy, Transform transform, int particleAmountTotal)
    {
        int i = 0;
        while(i < particleAmountTotal)
        {
            // Gives an index from 0 to 99, since the int overload excludes 100, so both position
            // tables need at least 100 entries; z comes from the spawner's own transform.
            int number = Random.Range(0, 100);
            particlesArray[i] = (GameObject)Instantiate(enemy); 
            particlesArray[i].SetActive(true); 
            particlesArray[i].transform.position = new Vector3(positionArray[number], positionYArray[number], transform.position.z);
            // Movement starts only after this wait, so a new enemy sits at its spawn point for 1.2
            // s first.
            yield return new WaitForSeconds(1.2f);
                if(type.Equals(Constant.EnemyType.BIKER.ToString()))
                {
                    particlesArray[i].transform.GetComponent<MoveAnimationHandler>().StartMoveAnimation();
                }
                if(type.Equals(Constant.EnemyType.CAR.ToString()))
                {
                    particlesArray[i].transform.GetComponent<CarMoveAnimationHandler>().StartMoveAnimation();
                }
            if(type.Equals(Constant.EnemyType.HANGGLINDER.ToString()))
            {
                particlesArray[i].transform.GetComponent<CarMoveAnimationHandler>().StartMoveAnimation();
            }
            
            setEnemyStats(particlesArray[i]);
            i++;
            
        }
        yield return new WaitForSeconds(0);
    }

    public void setEnemyStats(GameObject enemyObj)
    {
        EnemyBO enemyBO = enemyObj.GetComponent<EnemyBO>();
        enemyBO.setEnemyType(enemyBO.type.ToString());
        enemyBO.setEnemyMaxHealth(100);
        enemyBO.setEnemyCurrentHealth(100);
    }
    
    public int getTotalEnemyForCurrentLevel()
    {
        int currentLevel = PreferenceManager.getCurrentLevel();
        // Level 3 gives 21 per type, or 63 across the three coroutines.
        int totalLevelEnemy = currentLevel * 7;
        
        return totalLevelEnemy;
    }
    
    public int getProbabilityOfEnemy()
    {
        return Random.Range(0, 100);
    }
    
}
