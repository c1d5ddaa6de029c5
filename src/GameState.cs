using UnityEngine;

/// <summary>
/// The persistent object the main menu makes from the Resources prefab "GameState" (tagged
/// "GameState"). Its AudioSource is the menu music that Constant.pauseMenuMusic and
/// Constant.handleSound play and pause; it is kept across scene loads so the music goes on.
/// </summary>
public class GameState : MonoBehaviour {

	void Awake () {
		DontDestroyOnLoad(gameObject);
	}
}
