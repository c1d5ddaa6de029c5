/*
 * Yes/no dialog. Yes flags the move from gameplay to the store, saves gameplay data through
 * GameplayScript and loads the Store scene; No only hides the dialog.
 */
using UnityEngine;

public class BuyHomingDialogScript : MonoBehaviour
{
	private GameplayScript GPScript;
	
	// Use this for initialization
	void Start () 
	{
		GPScript = GameObject.FindGameObjectWithTag("GameRoot").gameObject.GetComponent<GameplayScript>();
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}
	
	public void OnYesPressed()
	{
		Constant.storetoGamePlay = true;
		Constant.comingFromGameplay = true;
		
		GPScript.setGameplayData();
		Application.LoadLevel(Constant.SceneNames.Store);
	}
	
	public void OnNoPressed()
	{
		gameObject.SetActive(false);
	}
}
