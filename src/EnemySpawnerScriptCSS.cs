/*
 * Spawns a fixed number of enemies at a set interval, picking each type by weighted random choice.
 * Weights in EnemyProbabilityInLevel are indexed by Constant.EnemyType value, and this object's
 * child transforms are the spawn points, matched to types by the same index. Start pools the
 * unlocked types, builds a running-sum table and starts the spawn coroutine. Each spawn lowers the
 * picked type's weight by a fixed delta and rebuilds the table, so often-picked types grow rarer.
 * Spawning stops once counter reaches totalEnemyInLevel and pauses while disableSpawning is set.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
public class EnemySpawnerScriptCSS : MonoBehaviour
{
    public bool disableSpawning;
    public BikeScript bikeEnemy;
    public CarScript carEnemy;
    public HangGlider hangGliderEnemy;
    public HelicopterScript helicopterEnemy;
    public TrainHooperLauncherScript trainHooperLauncherEnemy;
    public TrainHooperBusScript trainHooperBusEnemy;
    public TankScript tank1;
    public Tank2Script tank2;
    public ChinookScript chinookEnemy;
    public CannonBallLauncherScript cannonBallEnemy;
    
    private int zPos;
    private List<GameObject> SpawnPoints; 
    public int counter;
    public float totalEnemyInLevel;
    public float[] EnemyProbabilityInLevel;
    //Amount subtracted from a unit's spawn probability each time that unit is spawned
    public float[] EnemyProbabilityDelta;
    /// <summary>
    /// Sum of all current weights, used as the upper bound of the random draw in getUnit.
    /// </summary>
    private float commulativeSpawnProbability;
    /// <summary>
    /// Running sums of the weights, where entry i is the total of weights 0 through i.
    /// </summary>
    private float[] cumulativeProbability;
    private int[] enemyUnitSpawnedCount;
    private int selectedEnemy;
    public float spawnDelta;
    
    void Start()
    {
        cumulativeProbability = new float[EnemyProbabilityInLevel.Length];
        enemyUnitSpawnedCount = new int[EnemyProbabilityInLevel.Length];
        // Replaced here with a new zero array sized to the weights, so any values set in the
        // inspector are lost before calculateEnemyProbabilityDelta fills it.
        EnemyProbabilityDelta = new float[EnemyProbabilityInLevel.Length];
        
        // A pool is created only for types whose unlockLevel is at or below the saved current
        // level.
        if(bikeEnemy.unlockLevel <= PreferenceManager.getCurrentLevel()){
            ObjectPool.CreatePool<BikeScript>(bikeEnemy);
        }
        if(carEnemy.unlockLevel <= PreferenceManager.getCurrentLevel()){
            ObjectPool.CreatePool<CarScript>(carEnemy);
        }
        if(hangGliderEnemy.unlockLevel <= PreferenceManager.getCurrentLevel()){
            ObjectPool.CreatePool<HangGlider>(hangGliderEnemy);
        }
        if(helicopterEnemy.unlockLevel <= PreferenceManager.getCurrentLevel()){
            ObjectPool.CreatePool<HelicopterScript>(helicopterEnemy);
        }
        if(tank2.unlockLevel <= PreferenceManager.getCurrentLevel()){
            ObjectPool.CreatePool<Tank2Script>(tank2);
        }
        if(cannonBallEnemy.unlockLevel <= PreferenceManager.getCurrentLevel()){
            ObjectPool.CreatePool<CannonBallLauncherScript>(cannonBallEnemy);
        }
        if(trainHooperLauncherEnemy.unlockLevel <= PreferenceManager.getCurrentLevel()){
            ObjectPool.CreatePool<TrainHooperLauncherScript>(trainHooperLauncherEnemy);
        }
        if(tank1.unlockLevel <= PreferenceManager.getCurrentLevel()){
            ObjectPool.CreatePool<TankScript>(tank1);
        }
        if(chinookEnemy.unlockLevel <= PreferenceManager.getCurrentLevel()){
            ObjectPool.CreatePool<ChinookScript>(chinookEnemy);
        }
        
        int i = 0;
        commulativeSpawnProbability = 0;
        foreach(var spawnProbab in EnemyProbabilityInLevel)
        {
            commulativeSpawnProbability += spawnProbab;
            cumulativeProbability[i++] = commulativeSpawnProbability;
        }
        
        // Must run after the sums above, since it divides by commulativeSpawnProbability.
        calculateEnemyProbabilityDelta();
        
        SpawnPoints = new List<GameObject>();
        // Children become spawn points in hierarchy order. SpawnPoints[i] is used for enemy index
        // i, so there must be at least as many children as weights.
        foreach (Transform spawnPos in transform)
        {
            SpawnPoints.Add(spawnPos.gameObject);
        }
        StartCoroutine(spawnEnemyUnits());
    }
    
    /// <summary>
    /// The formula reduces to the total weight divided by totalEnemyInLevel, the same for every
    /// type. With weights 50, 30, 20 and 20 enemies, each delta is 100 / 20 = 5. Type 0, expected
    /// to spawn 20 × 50 / 100 = 10 times, loses 5 per spawn and reaches 0 after those 10. A zero
    /// weight gives 0/0, which is NaN.
    /// </summary>
    private void calculateEnemyProbabilityDelta()
    {
        for(int i=0; i<EnemyProbabilityDelta.Length; i++)
            EnemyProbabilityDelta[i] = EnemyProbabilityInLevel[i] 
                / ( (totalEnemyInLevel * EnemyProbabilityInLevel[i] ) / commulativeSpawnProbability );
    }
    
    //Updates the probability of the spawned unit in the original probability array
    private void updateEnemyProbability(int spawnedUnit)
    {
        EnemyProbabilityInLevel[spawnedUnit] -= EnemyProbabilityDelta[spawnedUnit];
    }
    
    void calculateCommulativeProbability()
    {
        commulativeSpawnProbability = 0;
        int i = 0;
        foreach(var spawnProbab in EnemyProbabilityInLevel)
        {
            commulativeSpawnProbability += spawnProbab;
            cumulativeProbability[i++] = commulativeSpawnProbability;
        }   
    }
    
    IEnumerator spawnEnemyUnits()
    {
        // While spawning is disabled, the loop yields one frame per pass. Otherwise it waits
        // spawnDelta and rechecks the count, so nothing spawns once the total has been reached.
        while(counter < totalEnemyInLevel)
        {
            if(!disableSpawning)
            {
                yield return new WaitForSeconds(spawnDelta);
                    if(counter < totalEnemyInLevel)
                    {
                        GameObject unit = getUnit();
                        // Every spawned prefab needs an EnemyCollisionScript.
                        unit.GetComponent<EnemyCollisionScript>().setEnemyStats();
                        counter++;
                    }
            }
            else
            {
                yield return null;
            }
        }
    }
        
    IEnumerator updateProbabilityStats(int spawndUnit)
    {  
        yield return new WaitForSeconds(0.5f);
    }
    
    public GameObject getSpawnPoint()
    {
        // The int overload of Random.Range excludes its upper bound, so any existing child index
        // can come back.
        return SpawnPoints[Random.Range(0, SpawnPoints.Count)];
    }
    
    private GameObject getUnit()
    {
        // The float overload of Random.Range includes both ends. Weights 50, 30, 20 give sums 50,
        // 80, 100, and a draw of 63 first fits under 80, picking index 1. If no sum matches,
        // selectedEnemy keeps its previous value.
        float randomChance = Random.Range(0, commulativeSpawnProbability);
        
        for(int i=0; i<cumulativeProbability.Length; i++)
        {
            if(randomChance <= cumulativeProbability[i])
            {
                selectedEnemy = i;
                break;
            }
        }
        enemyUnitSpawnedCount[selectedEnemy]++;
        
        updateEnemyProbability(selectedEnemy);
        calculateCommulativeProbability();
        // The world position is set to the spawn point's local position, then
        // changeCreatedEnemyPos adds a random offset and a depth.
        GameObject enemy = getNewUnit(selectedEnemy, SpawnPoints[selectedEnemy].transform.localPosition);
        enemy.transform.position = SpawnPoints[selectedEnemy].transform.localPosition;
        changeCreatedEnemyPos(enemy);
        return enemy;
    }
    
    private GameObject getNewUnit(int id, Vector3 pos)
    {
        // The index is cast straight to Constant.EnemyType, so the weight order must follow that
        // enum. Only bikers come from the pool; the other types are freshly instantiated, and an
        // index with no case returns null.
        switch ((Constant.EnemyType)id)
        {
            case Constant.EnemyType.BIKER:
            {
                var temp = ObjectPool.Spawn<BikeScript>(bikeEnemy);
                return temp.gameObject;
            }
            case Constant.EnemyType.CAR:
            {
                var temp = (CarScript)Instantiate(carEnemy); 
                return temp.gameObject;
            }
            case Constant.EnemyType.HANGGLINDER:
            {
                var temp = (HangGlider)Instantiate(hangGliderEnemy); 
                return temp.gameObject;
            }
            case Constant.EnemyType.HELICOPTER:
            {
                var temp = (HelicopterScript)Instantiate(helicopterEnemy); 
                return temp.gameObject;
            }
            case Constant.EnemyType.TANK01:
            {
                var temp = (TankScript)Instantiate(tank1);
                return temp.gameObject;
            }
            case Constant.EnemyType.TANK02:
            {
                var temp = (Tank2Script)Instantiate(tank2); 
                return temp.gameObject;
            }
            case Constant.EnemyType.CHINOOK:
            {
                var temp = (ChinookScript)Instantiate(chinookEnemy); 
                return temp.gameObject;
            }
            case Constant.EnemyType.TRAINHOPPERLAUNCHER:
            {
                var temp = (TrainHooperLauncherScript)Instantiate(trainHooperLauncherEnemy); 
                return temp.gameObject;
            }
            case Constant.EnemyType.CANNONBALLLAUNCHER:
            {
                var temp = (CannonBallLauncherScript)Instantiate(cannonBallEnemy); 
                return temp.gameObject;
            }
            default:
                return null;
        }
        
    }
    private void changeCreatedEnemyPos(GameObject enemy)
    {
        // Reads the selectedEnemy field set by getUnit, so it must follow that call. Indices 0, 1,
        // 5, 7 and 8 get an x offset of 0–149 and a y offset of 0–89. Index 1 also lowers zPos by
        // 2, though the z written there is replaced below.
        if (selectedEnemy == 0 || selectedEnemy == 1 || selectedEnemy == 7 || selectedEnemy == 5 ||selectedEnemy == 8)
        {
            float x_Delta = Random.Range(0, 150);
            float y_Delta = Random.Range(0, 90);
            
            if (selectedEnemy == 1)
            {
                zPos = zPos-2;
                enemy.transform.position = new Vector3(enemy.transform.position.x+x_Delta, enemy.transform.position.y+y_Delta, zPos);
            }
            else
            {
                enemy.transform.position = new Vector3(enemy.transform.position.x+x_Delta, enemy.transform.position.y+y_Delta, enemy.transform.position.z);
            }
        }	
        // Index 2 gets offsets of 0–79 and takes the next zPos, which drops by 1 each time, so
        // each new unit of this index gets a smaller z.
        if (selectedEnemy == 2)
        {
            float x_Delta = Random.Range(0, 80);
            float y_Delta = Random.Range(0, 80);
            zPos = zPos-1;
            enemy.transform.position = new Vector3(enemy.transform.position.x+x_Delta, enemy.transform.position.y+y_Delta, zPos);
        }
        // Index 3 gets offsets of 0–99 and keeps its z.
        if (selectedEnemy == 3)
        {
            float x_Delta = Random.Range(0, 100);
            float y_Delta = Random.Range(0, 100);
            
            enemy.transform.position = new Vector3(enemy.transform.position.x+x_Delta, enemy.transform.position.y+y_Delta, enemy.transform.position.z);
        }
        
        // Depth follows height: z = base − (200 − y) / 10, with a base of −1, −1.5 or −2 by index.
        // For index 0 at local y 120, z = −1 − 8 = −9.
        if(selectedEnemy == 0 || selectedEnemy == 1)
        {
            float newZ = -1.0f + (-(200 - enemy.transform.localPosition.y))/10.0f;
            enemy.transform.position = new Vector3(enemy.transform.position.x, enemy.transform.position.y, newZ);
        }
        if(selectedEnemy == 7 || selectedEnemy == 5)
        {
            float newZ = -1.5f + (-(200 - enemy.transform.localPosition.y))/10.0f;
            enemy.transform.position = new Vector3(enemy.transform.position.x, enemy.transform.position.y, newZ);
        }
        if(selectedEnemy == 8)
        {
            float newZ = -2.0f + (-(200 - enemy.transform.localPosition.y))/10.0f;
            enemy.transform.position = new Vector3(enemy.transform.position.x, enemy.transform.position.y, newZ);
        }
    }
    
}
