using UnityEngine;

public class SceneSwitcher : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Scene names follow "ep{episode}lvl{level}", e.g. episode 1 level 2 loads "ep1lvl2".
		Application.LoadLevel ("ep" + Constant.CURRENT_EPISODE + "lvl" + Constant.CURRENT_LEVEL);
	}
}
