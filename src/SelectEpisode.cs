/*
 * Drives an episode picker: three sprite slots show the previous, current and next of five
 * episodes in a loop, each drawn locked or unlocked from PreferenceManager. A horizontal mouse or
 * touch swipe, read in Update, calls NextButton or PreviousButton. Each of those reads the centre
 * slot's current sprite name to learn which episode is in the middle, then swaps the sprites in
 * all three slots, their depths and their object names. A tap handled by EpisodePressed casts a
 * ray, parses the hit object's name back into an episode number, and loads the level menu only for
 * unlocked episodes. The sprite names therefore double as the carousel's state.
 */
using UnityEngine;

public class SelectEpisode : MonoBehaviour {

	public tk2dSprite image;	
	/// <summary>
	/// Sprite names last read from the left, centre and right slots; only epi2, the centre name,
	/// picks the branch in the swipe handlers.
	/// </summary>
	private string epi1;
	private string epi2;
	private string epi3;
	
	private GameObject DoorUp;
	private GameObject DoorDown;
	private GameObject EpisodesHud;
	private GameObject  Previous;
	private GameObject Next;
	private GameObject  Centre;
	
	private int Current=1;
	private int CurrentPrevNext=1;
	
	/// <summary>
	/// Static so it survives the scene load that EpisodePressed starts; it is set to true just
	/// before "LevelMenu" is loaded.
	/// </summary>
	public static bool isEpisodeSelected =false; 
	
	private Vector3 PreviousPosition;
	private Vector3 NextPosition;
	private Vector3 CentrePosition;

	/// <summary>
	/// Slots 0, 1 and 2 are the left, centre and right carousel positions.
	/// resetEpisodesBeforePreviousNext also writes indices 3 and 4, so that method needs at least
	/// as many entries as Constant.TOTAL_EPISODE, up to five.
	/// </summary>
	public GameObject[] Episode;
	public GameObject LevelMenu;
	public GameObject MainMenu;
	
	public float DOOR_OPEN_CLOSE_TIME =3.0f;

	[SerializeField] private TextMesh scoreText;
	
	private int[] spriteIds =new int[] {0,12,17,16,18}; 

	/// <summary>
	/// One row per slot (0 to 2) holding x, y and z.
	/// </summary>
	private float[,] slotPositions;
	
	// Use this for initialization
	void Start () {

		// Records the active scene in the shared Constant state before anything else runs.
		Constant.Current_Scene = Constant.Scenes.EpisodeSelect; 
		
		// Captures the sprite names authored in the scene, so the first swipe starts from whatever
		// sprite the centre slot was given in the editor.
		epi1 = Episode[0].GetComponent<tk2dSprite>().GetCurrentSpriteDef().name;
		epi2 = Episode[1].GetComponent<tk2dSprite>().GetCurrentSpriteDef().name;
		epi3 = Episode[2].GetComponent<tk2dSprite>().GetCurrentSpriteDef().name;
		
		// x and y come from the slots' current local positions, but z is fixed: -0.3 for the side
		// slots and -2 for the centre. GetPositions later rebuilds the same table using the real z
		// values.
		slotPositions = new float[,]{
			{Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,-0.3f},
			{Episode[1].transform.localPosition.x,Episode[1].transform.localPosition.y,-2},
			{Episode[2].transform.localPosition.x,Episode[2].transform.localPosition.y,-0.3f}
		};
	
		// At start only the right slot is refreshed from saved progress; it shows episode 2's
		// small image, locked or unlocked.
		if(PreferenceManager.getEpisodeUnlockedStatus(2))
		{
		Episode[2].GetComponent<tk2dSprite>().SetSprite("Episode_02_unlocked_small_image");
		}
		else
		{
		Episode[2].GetComponent<tk2dSprite>().SetSprite("Episode_02_locked_small_image");
		}
	}
	
	// Update is called once per frame
	void Update () {

   		// A swipe is measured on screen x only. The press stores the start x, and the release
   		// compares against it.
   		if (Input.GetMouseButtonDown(0))
   		{
           startPos = Input.mousePosition.x;

       }
       else if (Input.GetMouseButtonUp(0))
       {
			// The dead zone is 100 pixels either way. Pressing at x 300 and releasing at 450 gives
			// 150, which calls NextButton; releasing at 350 gives 50, which does nothing. A
			// rightward drag thus calls NextButton, and a leftward drag calls PreviousButton.
			var deltaX = Input.mousePosition.x - startPos;
			if(deltaX>100)
			{
				NextButton();
			} else if(deltaX<-100) {
				PreviousButton();
			} else {
			}
      	}
    }
	
	/// <summary>
	/// Screen x in pixels where the current press began; it is only meaningful between a press and
	/// its release.
	/// </summary>
	private float startPos;
	/// <summary>
	/// Both swipe handlers do nothing while this is true; Done clears it.
	/// </summary>
	private bool isAnimating = false;

	/// <summary>
	/// Moves the carousel one episode forward, wrapping 5 to 1. After it runs, the centre shows old
	/// centre + 1, with that number minus one on the left and plus one on the right. Example:
	/// centre 1 becomes left 1, centre 2, right 3. If the centre sprite name matches none of the
	/// branches, only the slide animation plays and no sprites change.
	/// </summary>
	void PreviousButton () {

	if(!isAnimating) 
	{

			// Re-read every time because the previous swipe replaced the sprites. The three prints
			// send the names to the console.
			epi1 = Episode[0].GetComponent<tk2dSprite>().CurrentSprite.name;
			epi2 = Episode[1].GetComponent<tk2dSprite>().GetCurrentSpriteDef().name;
			epi3 = Episode[2].GetComponent<tk2dSprite>().GetCurrentSpriteDef().name;
			print(epi1);
			print(epi2);
			print(epi3);

			// iTween.MoveFrom sets each slot to x 2000 and animates it back to where it stands
			// over 0.1 s. The sprite swaps below happen in the same frame, so the new images are
			// the ones that slide in.
			iTween.MoveFrom(Episode[0], new Vector3(2000,Episode[0].transform.localPosition.y,Episode[0].transform.localPosition.z), 0.1f);
			iTween.MoveFrom(Episode[1], new Vector3(2000,Episode[1].transform.localPosition.y,Episode[1].transform.localPosition.z), 0.1f);
			iTween.MoveFrom(Episode[2], new Vector3(2000,Episode[2].transform.localPosition.y,Episode[2].transform.localPosition.z), 0.1f);
		
				// Matching uses exact sprite names, and episode 1 alone uses the
				// "Episode_..._large_image" pattern. Renaming a sprite in the collection means
				// changing every comparison and every SetSprite call that uses it.
				if(epi2.Equals("Episode_unlocked_large_image") || epi2.Equals("Episode_locked_large_image"))
				{
	
						// Centre was 1, so the layout becomes 1, 2 and 3. The left slot is set
						// back to small-slot depth -0.3 whether or not the episode is unlocked.
						if(PreferenceManager.getEpisodeUnlockedStatus(1))
						{
							Episode[0].GetComponent<tk2dSprite>().SetSprite("Episode_unlocked_small_image");
							Episode[0].transform.localPosition = new Vector3(Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,-0.3f);
						}
						else
						{
							Episode[0].GetComponent<tk2dSprite>().SetSprite("Episode_locked_small_image");
							Episode[0].transform.localPosition = new Vector3(Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,-0.3f);
						}
						
						// Setting a component's name renames its GameObject. EpisodePressed reads
						// this name back through the collider and parses it, so it must stay a
						// plain integer string.
						Episode[0].collider.name = "1";
						
						if(PreferenceManager.getEpisodeUnlockedStatus(2))
						{
							Episode[1].GetComponent<tk2dSprite>().SetSprite("episode_02_large_unlock");
						}else
						{						
							Episode[1].GetComponent<tk2dSprite>().SetSprite("episode_02_large_locked");
						}

						// The centre slot gets z -1, while both side slots get -0.3, which keeps
						// the centre at its own depth after every swap.
						Episode[1].transform.localPosition = new Vector3(Episode[1].transform.localPosition.x,Episode[1].transform.localPosition.y,-1);
						Episode[1].collider.name = "2";
						
						
						if(PreferenceManager.getEpisodeUnlockedStatus(3))
						{
							Episode[2].GetComponent<tk2dSprite>().SetSprite("episode_03_small_unlock");
						}else
						{	
							Episode[2].GetComponent<tk2dSprite>().SetSprite("episode_03_small_locked");
						}
						Episode[2].transform.localPosition = new Vector3(Episode[2].transform.localPosition.x,Episode[2].transform.localPosition.y,-0.3f);

						Episode[2].collider.name = "3";
						
				}else if(epi2.Equals("episode_02_large_unlock") || epi2.Equals("episode_02_large_locked"))
				{
		
						// Centre was 2, so the layout becomes 2, 3 and 4.
						if(PreferenceManager.getEpisodeUnlockedStatus(2))
						{
							Episode[0].GetComponent<tk2dSprite>().SetSprite("Episode_02_unlocked_small_image");
							Episode[0].transform.localPosition = new Vector3(Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,-0.3f);
						}
						else
						{
							Episode[0].GetComponent<tk2dSprite>().SetSprite("Episode_02_locked_small_image");
							Episode[0].transform.localPosition = new Vector3(Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,-0.3f);
						}
						
						Episode[0].collider.name = "2";
						
						if(PreferenceManager.getEpisodeUnlockedStatus(3))
						{
							Episode[1].GetComponent<tk2dSprite>().SetSprite("Episode_03_unlocked_large_image");
						}else
						{	
							Episode[1].GetComponent<tk2dSprite>().SetSprite("Episode_03_locked_large_image");
						}
						
						Episode[1].transform.localPosition = new Vector3(Episode[1].transform.localPosition.x,Episode[1].transform.localPosition.y,-1);
						Episode[1].collider.name = "3";
						
						
						if(PreferenceManager.getEpisodeUnlockedStatus(4))
						{
							Episode[2].GetComponent<tk2dSprite>().SetSprite("Episode_04_unlocked_small_image");
						}else
						{
							Episode[2].GetComponent<tk2dSprite>().SetSprite("Episode_04_locked_small_image");
						}

						Episode[2].transform.localPosition = new Vector3(Episode[2].transform.localPosition.x,Episode[2].transform.localPosition.y,-0.3f);

						Episode[2].collider.name = "4";
						
					
				}else if(epi2.Equals("Episode_03_locked_large_image") || epi2.Equals("Episode_03_unlocked_large_image"))
				{
	
						// Centre was 3, so the layout becomes 3, 4 and 5.
						if(PreferenceManager.getEpisodeUnlockedStatus(3))
						{
							Episode[0].GetComponent<tk2dSprite>().SetSprite("episode_03_small_unlock");
							Episode[0].transform.localPosition = new Vector3(Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,-0.3f);
						}else
						{	
							Episode[0].GetComponent<tk2dSprite>().SetSprite("episode_03_small_locked");
							Episode[0].transform.localPosition = new Vector3(Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,-0.3f);
						}
						
						Episode[0].collider.name = "3";
						
						if(PreferenceManager.getEpisodeUnlockedStatus(4))
						{
							Episode[1].GetComponent<tk2dSprite>().SetSprite("episode_04_large_unlock");
						}else
						{
							Episode[1].GetComponent<tk2dSprite>().SetSprite("episode_04_large_locked");
						}
						
						Episode[1].transform.localPosition = new Vector3(Episode[1].transform.localPosition.x,Episode[1].transform.localPosition.y,-1);
						
						Episode[1].collider.name = "4";
						
						
						if(PreferenceManager.getEpisodeUnlockedStatus(5))
						{
							Episode[2].GetComponent<tk2dSprite>().SetSprite("Episode_05_unlocked_small_image");
						}else
						{
							Episode[2].GetComponent<tk2dSprite>().SetSprite("Episode_05_locked_small_image");
						}
						Episode[2].transform.localPosition = new Vector3(Episode[2].transform.localPosition.x,Episode[2].transform.localPosition.y,-0.3f);
						Episode[2].collider.name = "5";
						
					
				}else if(epi2.Equals("episode_04_large_locked") || epi2.Equals("episode_04_large_unlock")) {
	
						// Centre was 4, so the layout becomes 4, 5 and 1.
						if(PreferenceManager.getEpisodeUnlockedStatus(4))
						{
							Episode[0].GetComponent<tk2dSprite>().SetSprite("Episode_04_unlocked_small_image");
							Episode[0].transform.localPosition = new Vector3(Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,-0.3f);
						}
						else
						{
							Episode[0].GetComponent<tk2dSprite>().SetSprite("Episode_04_locked_small_image");
							Episode[0].transform.localPosition = new Vector3(Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,-0.3f);
						}
						Episode[0].collider.name = "4";
						
						if(PreferenceManager.getEpisodeUnlockedStatus(5))
						{
							Episode[1].GetComponent<tk2dSprite>().SetSprite("episode_05_large_unlock");
						}else
						{
							Episode[1].GetComponent<tk2dSprite>().SetSprite("episode_05_large_locked");
						}
						Episode[1].transform.localPosition = new Vector3(Episode[1].transform.localPosition.x,Episode[1].transform.localPosition.y,-1);
						Episode[1].collider.name = "5";
						
						
						// The right neighbour of episode 5 wraps round to episode 1.
						if(PreferenceManager.getEpisodeUnlockedStatus(1))
						{
							Episode[2].GetComponent<tk2dSprite>().SetSprite("Episode_unlocked_small_image");
						}else
						{
							Episode[2].GetComponent<tk2dSprite>().SetSprite("Episode_locked_small_image");
						}
						Episode[2].transform.localPosition = new Vector3(Episode[2].transform.localPosition.x,Episode[2].transform.localPosition.y,-0.3f);

						Episode[2].collider.name = "1";
						

				}else if(epi2.Equals("episode_05_large_locked") || epi2.Equals("episode_05_large_unlock")) {
	
						// Centre was 5, so the layout becomes 5, 1 and 2, and episode 1 takes the
						// centre using its large sprite.
						if(PreferenceManager.getEpisodeUnlockedStatus(5))
						{
							Episode[0].GetComponent<tk2dSprite>().SetSprite("Episode_05_unlocked_small_image");
							Episode[0].transform.localPosition = new Vector3(Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,-0.3f);
						}
						else
						{
							Episode[0].GetComponent<tk2dSprite>().SetSprite("Episode_05_locked_small_image");
							Episode[0].transform.localPosition = new Vector3(Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,-0.3f);
						}
						Episode[0].collider.name = "5";
						
						if(PreferenceManager.getEpisodeUnlockedStatus(1))
						{
							Episode[1].GetComponent<tk2dSprite>().SetSprite("Episode_unlocked_large_image");
						}else
						{
							Episode[1].GetComponent<tk2dSprite>().SetSprite("Episode_locked_large_image");
						}
						Episode[1].transform.localPosition = new Vector3(Episode[1].transform.localPosition.x,Episode[1].transform.localPosition.y,-1);
						Episode[1].collider.name = "1";
						
						
						if(PreferenceManager.getEpisodeUnlockedStatus(2))
						{
							Episode[2].GetComponent<tk2dSprite>().SetSprite("Episode_02_unlocked_small_image");
						}else
						{
							Episode[2].GetComponent<tk2dSprite>().SetSprite("Episode_02_locked_small_image");
						}
						Episode[2].transform.localPosition = new Vector3(Episode[2].transform.localPosition.x,Episode[2].transform.localPosition.y,-0.3f);

						Episode[2].collider.name = "2";
						

				}
			}
		
	}
	
	/// <summary>
	/// Moves the carousel one episode back, wrapping 1 to 5. The new centre is old centre − 1, with
	/// its own neighbours on either side. Example: centre 1 becomes left 4, centre 5, right 1. The
	/// branches are checked in the order 2, 1, 5, 4, 3, but at most one can match.
	/// </summary>
	void NextButton () {
	if(!isAnimating) {

			epi1 = Episode[0].GetComponent<tk2dSprite>().CurrentSprite.name;
			epi2 = Episode[1].GetComponent<tk2dSprite>().GetCurrentSpriteDef().name;
			epi3 = Episode[2].GetComponent<tk2dSprite>().GetCurrentSpriteDef().name;
			print(epi1);
			print(epi2);
			print(epi3);

			// Slides the slots in from x -500 over 0.1 s, the opposite side to PreviousButton's
			// 2000.
			iTween.MoveFrom(Episode[0], new Vector3(-500,Episode[0].transform.localPosition.y,Episode[0].transform.localPosition.z), 0.1f);
			iTween.MoveFrom(Episode[1], new Vector3(-500,Episode[1].transform.localPosition.y,Episode[1].transform.localPosition.z), 0.1f);
			iTween.MoveFrom(Episode[2], new Vector3(-500,Episode[2].transform.localPosition.y,Episode[2].transform.localPosition.z), 0.1f);

			// Centre was 2, so the layout becomes 5, 1 and 2, with the left neighbour of 1
			// wrapping to 5.
			if(epi2.Equals("episode_02_large_locked") || epi2.Equals("episode_02_large_unlock"))
			{
		
					if(PreferenceManager.getEpisodeUnlockedStatus(5))
					{
						Episode[0].GetComponent<tk2dSprite>().SetSprite("Episode_05_unlocked_small_image");
						Episode[0].transform.localPosition = new Vector3(Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,-0.3f);
					}
					else
					{
						Episode[0].GetComponent<tk2dSprite>().SetSprite("Episode_05_locked_small_image");
						Episode[0].transform.localPosition = new Vector3(Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,-0.3f);
					}
					
					Episode[0].collider.name = "5";
					
					if(PreferenceManager.getEpisodeUnlockedStatus(1))
					{
						Episode[1].GetComponent<tk2dSprite>().SetSprite("Episode_unlocked_large_image");
					}else
					{						
						Episode[1].GetComponent<tk2dSprite>().SetSprite("Episode_locked_large_image");
					}
					
					Episode[1].transform.localPosition = new Vector3(Episode[1].transform.localPosition.x,Episode[1].transform.localPosition.y,-1);
					Episode[1].collider.name = "1";
					
					
					if(PreferenceManager.getEpisodeUnlockedStatus(2))
					{
						Episode[2].GetComponent<tk2dSprite>().SetSprite("Episode_02_unlocked_small_image");
					}else
					{	
						Episode[2].GetComponent<tk2dSprite>().SetSprite("Episode_02_locked_small_image");
					}
					Episode[2].transform.localPosition = new Vector3(Episode[2].transform.localPosition.x,Episode[2].transform.localPosition.y,-0.3f);

					Episode[2].collider.name = "2";
					
			}else if(epi2.Equals("Episode_locked_large_image") || epi2.Equals("Episode_unlocked_large_image"))
			{
	
					// Centre was 1, so the layout becomes 4, 5 and 1.
					if(PreferenceManager.getEpisodeUnlockedStatus(4))
					{
						Episode[0].GetComponent<tk2dSprite>().SetSprite("Episode_04_unlocked_small_image");
						Episode[0].transform.localPosition = new Vector3(Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,-0.3f);
					}
					else
					{
						Episode[0].GetComponent<tk2dSprite>().SetSprite("Episode_04_locked_small_image");
						Episode[0].transform.localPosition = new Vector3(Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,-0.3f);
					}
					
					Episode[0].collider.name = "4";
					
					if(PreferenceManager.getEpisodeUnlockedStatus(5))
					{
						Episode[1].GetComponent<tk2dSprite>().SetSprite("episode_05_large_unlock");
					}else
					{						
						Episode[1].GetComponent<tk2dSprite>().SetSprite("episode_05_large_locked");
					}
					
					Episode[1].transform.localPosition = new Vector3(Episode[1].transform.localPosition.x,Episode[1].transform.localPosition.y,-1);
					Episode[1].collider.name = "5";
					
					
					if(PreferenceManager.getEpisodeUnlockedStatus(1))
					{
						Episode[2].GetComponent<tk2dSprite>().SetSprite("Episode_unlocked_small_image");
					}else
					{
						Episode[2].GetComponent<tk2dSprite>().SetSprite("Episode_locked_small_image");
					}
					Episode[2].transform.localPosition = new Vector3(Episode[2].transform.localPosition.x,Episode[2].transform.localPosition.y,-0.3f);

					Episode[2].collider.name = "1";
					
			}else if(epi2.Equals("episode_05_large_unlock") || epi2.Equals("episode_05_large_locked")) {
	
					// Centre was 5, so the layout becomes 3, 4 and 5.
					if(PreferenceManager.getEpisodeUnlockedStatus(3))
					{
						Episode[0].GetComponent<tk2dSprite>().SetSprite("episode_03_small_unlock");
						Episode[0].transform.localPosition = new Vector3(Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,-0.3f);
					}else
					{	
						Episode[0].GetComponent<tk2dSprite>().SetSprite("episode_03_small_locked");
						Episode[0].transform.localPosition = new Vector3(Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,-0.3f);
					}
					
					Episode[0].collider.name = "3";
					
					if(PreferenceManager.getEpisodeUnlockedStatus(4))
					{
						Episode[1].GetComponent<tk2dSprite>().SetSprite("episode_04_large_unlock");
					}else
					{
						Episode[1].GetComponent<tk2dSprite>().SetSprite("episode_04_large_locked");
					}
					
					Episode[1].transform.localPosition = new Vector3(Episode[1].transform.localPosition.x,Episode[1].transform.localPosition.y,-1);
					
					Episode[1].collider.name = "4";
					
					
					if(PreferenceManager.getEpisodeUnlockedStatus(5))
					{
						Episode[2].GetComponent<tk2dSprite>().SetSprite("Episode_05_unlocked_small_image");
					}else
					{
						Episode[2].GetComponent<tk2dSprite>().SetSprite("Episode_05_locked_small_image");
					}
					
					Episode[2].transform.localPosition = new Vector3(Episode[2].transform.localPosition.x,Episode[2].transform.localPosition.y,-0.3f);
					Episode[2].collider.name = "5";
					
				
			}else if(epi2.Equals("episode_04_large_locked") || epi2.Equals("episode_04_large_unlock")) {
	
					// Centre was 4, so the layout becomes 2, 3 and 4.
					if(PreferenceManager.getEpisodeUnlockedStatus(2))
					{
						Episode[0].GetComponent<tk2dSprite>().SetSprite("Episode_02_unlocked_small_image");
						Episode[0].transform.localPosition = new Vector3(Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,-0.3f);
					}
					else
					{
						Episode[0].GetComponent<tk2dSprite>().SetSprite("Episode_02_locked_small_image");
						Episode[0].transform.localPosition = new Vector3(Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,-0.3f);
					}
					Episode[0].collider.name = "2";
					
					if(PreferenceManager.getEpisodeUnlockedStatus(3))
					{
						Episode[1].GetComponent<tk2dSprite>().SetSprite("Episode_03_unlocked_large_image");
					}else
					{
						Episode[1].GetComponent<tk2dSprite>().SetSprite("Episode_03_locked_large_image");
					}
					Episode[1].transform.localPosition = new Vector3(Episode[1].transform.localPosition.x,Episode[1].transform.localPosition.y,-1);
					Episode[1].collider.name = "3";
					
					
					if(PreferenceManager.getEpisodeUnlockedStatus(4))
					{
						Episode[2].GetComponent<tk2dSprite>().SetSprite("Episode_04_unlocked_small_image");
					}else
					{
						Episode[2].GetComponent<tk2dSprite>().SetSprite("Episode_04_locked_small_image");
					}
					Episode[2].transform.localPosition = new Vector3(Episode[2].transform.localPosition.x,Episode[2].transform.localPosition.y,-0.3f);

					Episode[2].collider.name = "4";

			}else if(epi2.Equals("Episode_03_unlocked_large_image") || epi2.Equals("Episode_03_locked_large_image")) {
	
					// Centre was 3, so the layout becomes 1, 2 and 3.
					if(PreferenceManager.getEpisodeUnlockedStatus(1))
					{
						Episode[0].GetComponent<tk2dSprite>().SetSprite("Episode_unlocked_small_image");
						Episode[0].transform.localPosition = new Vector3(Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,-0.3f);
					}
					else
					{
						Episode[0].GetComponent<tk2dSprite>().SetSprite("Episode_locked_small_image");
						Episode[0].transform.localPosition = new Vector3(Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,-0.3f);
					}
					Episode[0].collider.name = "1";
					
					if(PreferenceManager.getEpisodeUnlockedStatus(2))
					{
						Episode[1].GetComponent<tk2dSprite>().SetSprite("episode_02_large_unlock");
					}else
					{
						Episode[1].GetComponent<tk2dSprite>().SetSprite("episode_02_large_locked");
					}
					Episode[1].transform.localPosition = new Vector3(Episode[1].transform.localPosition.x,Episode[1].transform.localPosition.y,-1);
					Episode[1].collider.name = "2";
					
					
					if(PreferenceManager.getEpisodeUnlockedStatus(3))
					{
						Episode[2].GetComponent<tk2dSprite>().SetSprite("episode_03_small_unlock");
					}else
					{
						Episode[2].GetComponent<tk2dSprite>().SetSprite("episode_03_small_locked");
					}
					Episode[2].transform.localPosition = new Vector3(Episode[2].transform.localPosition.x,Episode[2].transform.localPosition.y,-0.3f);

					Episode[2].collider.name = "3";
			}
		}
	}
	
		/// <summary>
		/// Releases the isAnimating guard so the next swipe is handled, and logs "done".
		/// </summary>
		void Done()
		{
			isAnimating = false;
			Debug.Log("done");
		}
		
		/// <summary>
		/// Hides the whole episode picker, which also stops its Update from running, and shows the
		/// main menu object in its place.
		/// </summary>
		private void BackButtonPresses () 
		{	
			gameObject.SetActive(false);
			MainMenu.SetActive(true);

		}
	
		/// <summary>
		/// Turns a tap into a level-menu load. It casts a ray from the main camera through the
		/// pointer, takes the first collider hit and treats that object's name as the episode
		/// number. If nothing is hit, nothing happens.
		/// </summary>
		void EpisodePressed()
		{
			RaycastHit hit;
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
				string name = hit.collider.name;
				// int.Parse throws a FormatException for a non-numeric name. Any collider the ray
				// can reach in this scene must therefore be named like the slots, "1" to "5".
				int episode = int.Parse(name);
				
				// Locked episodes are ignored silently, with no state changed and no scene loaded.
				if(PreferenceManager.getEpisodeUnlockedStatus(episode))
				{
					// The level counter is reset and the chosen episode is stored in the shared
					// Constant state before the scene switch, so the level menu sees both.
					Constant.leveCounter  = 0;
					Constant.CURRENT_EPISODE = episode;
					
					isEpisodeSelected  = true;
					Application.LoadLevel("LevelMenu");
				}
			}
		}
	
	/// <summary>
	/// Lays the episodes out one per slot instead of as a carousel. Episode i gets slot i − 1, its
	/// small locked or unlocked sprite, side depth -0.3, and the name i.
	/// </summary>
	private void resetEpisodesBeforePreviousNext()
	{
		// Runs from 1 to Constant.TOTAL_EPISODE inclusive. Only cases 1 to 5 exist, so any higher
		// values of i fall through the switch and change nothing.
		for (int i = 1; i <= Constant.TOTAL_EPISODE; i++) 
		{
			switch (i) 
			{
			case 1:
			
				if(PreferenceManager.getEpisodeUnlockedStatus(i))
				{
					Episode[0].GetComponent<tk2dSprite>().SetSprite("Episode_unlocked_small_image");
					Episode[0].transform.localPosition = new Vector3(Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,-0.3f);
					Episode[0].collider.name = "1";
					
				}else
				{
					Episode[0].GetComponent<tk2dSprite>().SetSprite("Episode_locked_small_image");
					Episode[0].transform.localPosition = new Vector3(Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,-0.3f);
					Episode[0].collider.name = "1";
				}
				break;
				
			case 2:
			
				if(PreferenceManager.getEpisodeUnlockedStatus(i))
				{
					Episode[1].GetComponent<tk2dSprite>().SetSprite("Episode_02_unlocked_small_image");
				}else
				{
					Episode[1].GetComponent<tk2dSprite>().SetSprite("Episode_02_locked_small_image");
				}
				Episode[1].transform.localPosition = new Vector3(Episode[1].transform.localPosition.x,Episode[1].transform.localPosition.y,-0.3f);
				Episode[1].collider.name = "2";
				break;
				
			case 3:
			
				if(PreferenceManager.getEpisodeUnlockedStatus(i))
				{
					Episode[2].GetComponent<tk2dSprite>().SetSprite("episode_03_small_unlock");
				}else
				{
					Episode[2].GetComponent<tk2dSprite>().SetSprite("episode_03_small_locked");
				}
				Episode[2].transform.localPosition = new Vector3(Episode[2].transform.localPosition.x,Episode[2].transform.localPosition.y,-0.3f);
				Episode[2].collider.name = "3";
				break;
				
			// Cases 4 and 5 write slots 3 and 4, beyond the three carousel positions.
			case 4:
			
				if(PreferenceManager.getEpisodeUnlockedStatus(i))
				{
					Episode[3].GetComponent<tk2dSprite>().SetSprite("Episode_04_unlocked_small_image");
				}else
				{
					Episode[3].GetComponent<tk2dSprite>().SetSprite("Episode_04_locked_small_image");
				}
				Episode[3].transform.localPosition = new Vector3(Episode[3].transform.localPosition.x,Episode[3].transform.localPosition.y,-0.3f);
				Episode[3].collider.name = "4";
				break;
				
			case 5:
			
				if(PreferenceManager.getEpisodeUnlockedStatus(i))
				{
					Episode[4].GetComponent<tk2dSprite>().SetSprite("Episode_05_unlocked_small_image");
				}else
				{
					Episode[4].GetComponent<tk2dSprite>().SetSprite("Episode_05_locked_small_image");
				}
				Episode[4].transform.localPosition = new Vector3(Episode[4].transform.localPosition.x,Episode[4].transform.localPosition.y,-0.3f);
				Episode[4].collider.name = "5";
				break;
			}
		}	
					
	}
	
	/// <summary>
	/// Looks up the two door objects by name and switches on their RandomMovement components.
	/// </summary>
	private void StartGateMovement() 
	{
		// GameObject.Find returns null when no active object has this name, so the next line would
		// throw if the door is missing or inactive.
		DoorUp = GameObject.Find("door-up");
		DoorUp.GetComponent<RandomMovement>().enabled  = true;
		DoorDown = GameObject.Find("door-bottom");
		DoorDown.GetComponent<RandomMovement>().enabled =true;
	}
	
	/// <summary>
	/// Static, so it can be called without a reference to this component. It loads the level menu
	/// directly.
	/// </summary>
	public static void OnDoorClosed() 
	{
		Application.LoadLevel("LevelMenu");
	}
	
	/// <summary>
	/// Rebuilds slotPositions from the three slots' current local positions, keeping each slot's
	/// actual z rather than the fixed depths used in Start.
	/// </summary>
	private void GetPositions () 
	{
				slotPositions	= new float[,]{				
				{Episode[0].transform.localPosition.x,Episode[0].transform.localPosition.y,Episode[0].transform.localPosition.z},
				{Episode[1].transform.localPosition.x,Episode[1].transform.localPosition.y,Episode[1].transform.localPosition.z},
				{Episode[2].transform.localPosition.x,Episode[2].transform.localPosition.y,Episode[2].transform.localPosition.z}   
			};
	}
}
