/*
 * Adds a water spray to a draggable object. Start fills a pool of water prefab copies placed at
 * (5000, 5000), away from the play area. While TouchDrag reports the object held, Update releases
 * a burst of particles every 0.1 seconds from a point beside the object. It walks the pool as a
 * ring, so the oldest particles are reused. Each released particle gets a random scale and
 * movement, and WaterMovementEffect moves it and then returns it to the parked spot. The touch
 * overrides only forward to TouchDrag.
 */
using UnityEngine;
using System.Collections;

public class TouchDragZoonHandlers : TouchDrag {
	private int particleCurrent;
	public int particleAmountTotal = 100;
	public int particleAmountSpawning = 20;
	public GameObject water;
	private GameObject[] particlesArray;
	private float timer = 0;
	// Use this for initialization
	protected override void Start () {
		print ("test2");
		// Overwrites the inspector values, so the pool always holds 200 particles and each burst
		// uses 20.
		particleAmountTotal = 200;
		particleAmountSpawning = 20;
		particlesArray = new GameObject[particleAmountTotal];
		// A coroutine runs up to its first yield inside StartCoroutine, so the whole pool exists
		// before Start finishes and before Update runs.
		StartCoroutine (createParticles (particlesArray,water,this.transform,particleAmountTotal));
		base.Start ();
	}
	
	IEnumerator createParticles(GameObject[] particlesArray, GameObject water, Transform transform, int particleAmountTotal)
	{
		for (int i =0; i< particleAmountTotal; i++) {
			particlesArray[i] = (GameObject)Instantiate(water);
			// (5000, 5000) is the same spot that WaterMovementEffect.OnAnimationComplete returns
			// particles to.
			particlesArray[i].transform.position=new Vector3(5000,5000,transform.position.z);
		}
		yield return new WaitForSeconds(0);
	}
	
	protected override void OnTouchStart(Vector3 tapPositon, TouchHandler.ScreenTouchType touchType)
	{
		base.OnTouchStart (tapPositon,touchType);
	}
	
	protected override void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration, TouchHandler.ScreenTouchType touchType)
	{
		base.OnTouchMoved (tapPosition,deltaMove,duration,touchType);
	}
	
	protected override void OnTouchEnd(Vector3 tapPosition, float duration, TouchHandler.ScreenTouchType touchType)
	{
		base.OnTouchEnd (tapPosition,duration,touchType);
	}
	
	// Update is called once per frame
	void Update () {
	
		if (isClicked ) {
			timer+=Time.deltaTime;
			// The timer only resets when a burst fires. The null check stops bursts if the current
			// pool slot holds no particle.
			if(timer >.1f && particlesArray[particleCurrent]!=null)
			{
				timer=0;
				for (int i =0; i< particleAmountSpawning; i++) {
					
					float xCord =  transform.position.x - 100;
					// The int overload of Random.Range excludes its maximum, so the offset is -5
					// to 39 and the final y offset is 5 to 49.
					float yCord =  transform.position.y+ UnityEngine.Random.Range(-5,40) +10;
					float zCord = transform.position.z+0.1f;
					
					// The index wraps after 199 back to 0, so 200 particles in bursts of 20 give
					// 10 bursts before reuse.
					GameObject tempObj = particlesArray[particleCurrent++];
					if(particleCurrent >= particleAmountTotal ){
						particleCurrent =0;
	
					}
		
					tempObj.transform.position = new Vector3(xCord, yCord, zCord );
					tempObj.transform.localScale = new Vector3(UnityEngine.Random.Range(.8f, 1.3f) , UnityEngine.Random.Range(.8f, 1.3f), 1);
					tempObj.GetComponent<WaterMovementEffect>().xDelta = UnityEngine.Random.Range(10, -80);
					tempObj.GetComponent<WaterMovementEffect>().yDelta = UnityEngine.Random.Range(10, -80);
					tempObj.GetComponent<WaterMovementEffect>().startMovement();
				}
			}
		}
	}
}
