/*
 * Runs the in-game pause overlay. On start it finds the pause button by tag and the "btnHunter"
 * button among objects tagged "Button", hides both, and fills the score and level labels from
 * Constant. Resuming clears the pause flag, brings both buttons back and hides this overlay. Other
 * actions reload the current level, go to level select or upgrades, buy an airstrike, or refill
 * bullets. While enabled it listens for the airstrike purchase event; that event resumes play and
 * fires the strike a second later.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {

    GameObject pauseButton;
    GameObject hunterButton;
    
    [SerializeField]
    AirstrikeScript airstrike;
    bool isAirstrikePerformed;

    [SerializeField]
    TextMesh scores;

    [SerializeField]
    TextMesh level;

	private HUDScript mhud;

    private PlayerControlScript sc;
    InAppHandler inapp;
	// Use this for initialization
	void Start () {
        inapp = GameObject.Find("InAppHandler").GetComponent<InAppHandler>();
        // Unity's tag and name lookups find only active objects, so both buttons must be active
        // when Start runs. They are then hidden and kept in fields for resume.
        pauseButton = GameObject.FindGameObjectWithTag("ButtonPause");

        pauseButton.SetActive(false);

        GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
        foreach (GameObject button in buttons)
        {
            // Takes the first "Button"-tagged object named "btnHunter"; if none matches,
            // hunterButton stays null.
            if(button.name.Equals("btnHunter"))
            {
                hunterButton = button;
                break;
            }
        }
        hunterButton.SetActive(false);
        if(scores != null)
        {
            // Appending string.Empty turns the number into label text.
            scores.text = Constant.totalScore +string.Empty;
        }

        if (level != null)
        {
            level.text = Constant.CURRENT_LEVEL +string.Empty;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void onBackPressed()
    {
        Constant.isGamePaused = false;
        // Unpausing and zeroing the headshot count before the scene change means the next level
        // does not inherit this run's headshots.
        Constant.isFromPause = true;

        Constant.Current_Scene = Constant.Scenes.LevelSelect;
        Constant.totalHeadShotsCount = 0;
        Application.LoadLevel(Constant.SceneNames.Level_Select);
    }

    public void onResumePressed()
    {
        Constant.Current_Scene = Constant.Scenes.Gameplay;
        pauseButton.SetActive(true);
        hunterButton.SetActive(true);
        Constant.isGamePaused = false;
        // Hiding this object closes the overlay. The two buttons re-enabled above are the ones
        // cached in Start.
        if(this.gameObject != null)
        {
            this.gameObject.SetActive(false);
        }
    }

    public void onUpgradePressed()
    {
        Application.LoadLevel(Constant.SceneNames.UpgradeScene);
    }
    public void onResumePressedFromStore()
    {
        Constant.Current_Scene = Constant.Scenes.Gameplay;
        pauseButton.SetActive(true);
        hunterButton.SetActive(true);
        Constant.isGamePaused = false;
        // Unlike onResumePressed, this reloads the level scene ("ep{episode}lvl{level}"), so play
        // restarts instead of continuing.
        Application.LoadLevel("ep"+Constant.CURRENT_EPISODE+"lvl"+Constant.CURRENT_LEVEL );
    }
        public void onRetryPressed()
        {
            Constant.totalHeadShotsCount = 0;
            Application.LoadLevel("ep" + Constant.CURRENT_EPISODE + "lvl" + Constant.CURRENT_LEVEL);
        }

        void OnEnable()
        {
            InAppHandler.AirstrikePurchased += AirstrikePurchased;
        }
        void OnDisable()
        {
            InAppHandler.AirstrikePurchased -= AirstrikePurchased;
        }
        public void AirstrikePurchased()
        {
            // Setting the flag first makes onAirStrikePressed ignore later taps, which allows one
            // strike for the life of this component.
            isAirstrikePerformed = true;
            onResumePressed();
            // The one-second delay lets the overlay close and play resume before the strike fires.
            // Invoke finds launchStrike by its string name, so the two must match.
            Invoke("launchStrike", 1f);
        }
        public void launchStrike()
        {
            airstrike.launchStrike();
        }

        public void onAirStrikePressed()
        {
            // This only asks for the purchase. The strike itself starts from the
            // AirstrikePurchased event handler.
            if (isAirstrikePerformed) return;
            InAppHandler.Purchase_Airstrike();
        }

        public void refillBullets()
        {
            // A refill always gives 5 bullets, and the label shows "x5". The player's fired-shot
            // counter is zeroed, so maxBullets again limits fresh shots. startScaleDown then runs
            // the refill button's pulse with the refilled flag set, so the button settles at scale
            // 1.
            Constant.isBulletsRefilled = true;
            Constant.totalBullets = 5;

            TextMesh bulletText = GameObject.Find("txtBullets").GetComponent<TextMesh>();
            bulletText.text = "x" + Constant.totalBullets;

            Debug.Log("Going to update text from refillbullets pause script. total bullets are : " + Constant.totalBullets);
            GameObject.Find("topCenter").gameObject.GetComponent<PlayerControlScript>().counterBullet = 0;
            GameObject.Find("topCenter").gameObject.GetComponent<PlayerControlScript>().startScaleDown();

            onResumePressed();

        }
}
