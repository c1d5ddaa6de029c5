/*
 * Aims and fires a tank from pointer input. While the mouse button is held, a ray from cam either
 * hits a FireButton, which fires once per press, or the tank turns to face the pointer. Bullets
 * come from an ObjectPool created in Start, and OnGUI shows how many remain.
 */
using UnityEngine;

public class HeroTankScript : MonoBehaviour 
{       
	public Camera cam;
	public Bullet BulletPrefab;
	private int counterBullet;
	public GUIStyle textStyle;
	public float BULLETSPEED;
	public Transform Target;
	public float RotationSpeed;
	private Quaternion _lookRotation;
	private Vector3 _direction;
	public int maxBullets=10;

	bool isFireActive = true;

	void Start()  
	{
		ObjectPool.CreatePool<Bullet>(BulletPrefab);
	}  

	void LateUpdate() {
			if(Input.GetMouseButton(0))
			{
			GameObject clickedObj = GetTouchedGameObj(Input.mousePosition);
				if (clickedObj != null
				    && (clickedObj.tag == "FireButton"))
				{
				if(isFireActive){
					FireBulletButtonPressed();
					// The latch clears only when the button is released, so holding it down fires
					// a single shot.
					isFireActive = false;
				}
				}else{

					float angle = UtilMethods.getAngle(Camera.main.ScreenToWorldPoint(Input.mousePosition),this.transform.position);
					float degreeAngle = Mathf.Rad2Deg * angle;
					transform.localRotation = Quaternion.Euler(0,0,degreeAngle);
				}  
			} else {
				isFireActive = true;
			}
	}  


	//returns touched gameobject of gui camera by Vector3
	public GameObject GetTouchedGameObj(Vector3 tapPosition)

	{
		if (cam != null)

		{

			Ray ray = cam.ScreenPointToRay(tapPosition);

			RaycastHit hit;

			// The ray reaches up to twice the camera's far clip distance.
			if (Physics.Raycast(ray, out hit, cam.far * 2))

			{

				return hit.transform.gameObject;

			}

			return null;

		}
		return null;
	}

	void OnGUI(){

		GUI.Label(new Rect(500,10,30,300),"Bullets : " + (maxBullets -counterBullet),textStyle);
	}

	public void FireBulletButtonPressed()  
	{  

		// counterBullet only rises here, so after maxBullets shots, such as 10, further presses
		// only log.
		if(maxBullets > counterBullet)
		{
			counterBullet++;
			//The position of the circle being instantiated  
			Vector3 positionToInstantiate =	gameObject.transform.GetChild(0).position;  
			Bullet bullet	=	ObjectPool.Spawn<Bullet>(BulletPrefab,positionToInstantiate,transform.rotation); 
			bullet.resetBullet();
			// The impulse points from the tank's centre through the muzzle child and is scaled by
			// BULLETSPEED.
			bullet.gameObject.rigidbody.AddForce((positionToInstantiate - transform.position).normalized*BULLETSPEED, ForceMode.Impulse);
		}
		else
		{
			Debug.Log("No More Bullets");
		}
	}  

}
