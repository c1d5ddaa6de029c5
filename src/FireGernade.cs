/*
 * Activates the grenade object and places it at the local position of an object tagged enemy.
 */
using UnityEngine;

public class FireGernade : MonoBehaviour{

	public GameObject gernade;

	void Start(){

	}

	void Update(){

	}

	public void onGernadePressed ()
	{
		gernade.SetActive(true); 
		GameObject enemy = GameObject.FindGameObjectWithTag("enemy");
		gernade.transform.localPosition = enemy.transform.localPosition;
	}

}
