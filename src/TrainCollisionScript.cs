/*
 * Tracks the train's health, shows it in the TextMesh named trainHealth, and lowers it when
 * objects enter the train's trigger, with the damage chosen by the object's name. Riders from
 * bikes and gliders, and riders that arrive alone, are parented to the train and moved to random
 * stick slots. While any are attached, a single blink loop drains health on every pass. Health at
 * or below zero opens the HUD's fail panel, either after a delay from trigger damage or at once
 * from the drain loop.
 */
using System.Collections;
using UnityEngine;

public class TrainCollisionScript : MonoBehaviour
{
    private Vector3 trainPos;

    private GameObject objectToStick;

    private GameObject destroyedObj;

    public GameObject[] EnemiesStickPos;

    public int trainCurrentHealth;

    private bool isSoldierMounted;

    private PlayerControlScript playerScript;

    private int blinkCount;

    private int Count;

    private bool moveTrain = true;

    private void Start()
    {
        // Starting health comes from Constant.trainHealth() and is copied to the label that every
        // damage path below rewrites.
        this.trainCurrentHealth = Constant.trainHealth();
        GameObject.Find("trainHealth").GetComponent<TextMesh>().text = this.trainCurrentHealth.ToString();
        this.trainPos = base.gameObject.transform.position;
        if (GameObject.Find("topCenter") != null)
        {
            // The player controller is optional; showLevelFail skips stopping fire when no
            // topCenter object exists.
            this.playerScript = GameObject.Find("topCenter").gameObject.GetComponent<PlayerControlScript>();
        }
    }

    private void Update()
    {
        // Moves the train 0.00001 up and down on alternate frames, so it is back at its starting
        // position every two frames.
        if (this.moveTrain)
        {
            this.trainPos.y = this.trainPos.y + 1E-05f;
            base.gameObject.transform.position = this.trainPos;
            this.moveTrain = false;
        }
        else
        {
            this.trainPos.y = this.trainPos.y - 1E-05f;
            base.gameObject.transform.position = this.trainPos;
            this.moveTrain = true;
        }
    }

    private IEnumerator trainMove()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            iTween.MoveBy(base.gameObject, iTween.Hash("y", -2, "time", 0.2f, "looptype", iTween.LoopType.pingPong, "islocal", true, "loopcount", 1));
        }
    }

    private void OnTriggerEnter(Collider collision)
    {
        Bullet bullet = collision.GetComponent<Bullet>();
        // Bullets and the bound object never affect the train. Any other trigger increments
        // totalHangedEnemy before its name is checked, including damage sources such as bombs.
        if (bullet != null || collision.name == "bound")
        {
            return;
        }
        Constant.totalHangedEnemy = Constant.totalHangedEnemy + 1;
        this.destroyedObj = collision.gameObject;
        // The branches match exact object names; any other name falls through, so only the counter
        // and the label change.
        if (this.destroyedObj.name.Equals("Bike(Clone)"))
        {
            if (this.destroyedObj.transform.FindChild("enemytostick") != null)
            {
                this.objectToStick = this.destroyedObj.transform.FindChild("enemytostick").gameObject;
                base.StartCoroutine(this.stickToTrain());
                if (!this.isSoldierMounted)
                {
                    base.StartCoroutine(this.blinkEnemy());
                }
                // Passes the bike and rider as arguments so this coroutine keeps its own objects
                // even if a later trigger overwrites the fields.
                base.StartCoroutine(this.moveTiggeredObjectToBack(this.destroyedObj, this.objectToStick));
            }
        }
        else if (this.destroyedObj.name.Equals("xfire"))
        {
            // Fire hits cost 5 health; bombs and hoppers below cost 15.
            this.trainCurrentHealth = this.trainCurrentHealth - 5;
            if (base.transform.gameObject.audio != null)
            {
                base.transform.gameObject.audio.Play();
            }
            base.StartCoroutine(this.blinkTile(base.gameObject));
        }
        else if (this.destroyedObj.name.Equals("bomb") || this.destroyedObj.name.Equals("tank_hopper") || this.destroyedObj.name.Equals("hopper"))
        {
            this.trainCurrentHealth = this.trainCurrentHealth - 15;
            base.StartCoroutine(this.blinkTile(base.gameObject));
        }
        else if (this.destroyedObj.name.Equals("HangGlinder(Clone)"))
        {
            if (this.destroyedObj.transform.FindChild("enemytostick") != null)
            {
                this.objectToStick = this.destroyedObj.transform.FindChild("enemytostick").gameObject;
                base.StartCoroutine(this.stickToTrain());
                if (!this.isSoldierMounted)
                {
                    base.StartCoroutine(this.blinkEnemy());
                }
                this.destroyedObj.transform.FindChild("body").gameObject.SetActive(false);
                // Hides the glider's body and sends its wing 1000 right and 500 up from its local
                // position over 2 seconds, while the rider sticks to the train.
                iTween.MoveTo(this.destroyedObj.transform.FindChild("wing").gameObject, new Vector3(this.destroyedObj.transform.FindChild("wing").gameObject.transform.localPosition.x + 1000f, this.destroyedObj.transform.FindChild("wing").gameObject.transform.localPosition.y + 500f, 0f), 2f);
            }
        }
        else if (this.destroyedObj.name.Equals("enemytostick") && this.destroyedObj != null)
        {
            // A rider that arrives on its own counts toward totalEnemyCount; its running iTween is
            // disabled so the stick tween takes over.
            Constant.totalEnemyCount = Constant.totalEnemyCount + 1;
            if (this.destroyedObj.GetComponent<iTween>() != null)
            {
                this.destroyedObj.GetComponent<iTween>().enabled = false;
            }
            this.objectToStick = this.destroyedObj.gameObject;
            base.StartCoroutine(this.stickToTrain());
            if (!this.isSoldierMounted)
            {
                base.StartCoroutine(this.blinkEnemy());
            }
        }
        GameObject.Find("trainHealth").GetComponent<TextMesh>().text = this.trainCurrentHealth.ToString();
        // Schedules the fail panel one second later rather than at once.
        if (this.trainCurrentHealth <= 0)
        {
            base.Invoke("showLevelFail", 1f);
        }
    }

    /// <summary>
    /// Reads objectToStick before its first yield, and that part runs synchronously inside
    /// StartCoroutine, so it gets the rider set just before the call. The integer Random.Range
    /// excludes 10, so EnemiesStickPos needs at least ten slots.
    /// </summary>
    private IEnumerator stickToTrain()
    {
        int number = Random.Range(0, 10);
        Hashtable hash = new Hashtable();
        hash.Add("time", 4f);
        hash.Add("delay", 0);
        hash.Add("oncomplete", "OnAnimComplete");
        hash.Add("oncompletetarget", this.objectToStick);
        hash.Add("x", this.EnemiesStickPos[number].transform.position.x);
        hash.Add("y", this.EnemiesStickPos[number].transform.position.y);
        this.objectToStick.SetActive(true);
        // Parenting to the train makes the rider follow it, and a local z of -1 draws it in front.
        // The tween moves it to the chosen slot over 4 seconds and then calls OnAnimComplete on
        // the rider.
        this.objectToStick.transform.parent = base.transform;
        this.objectToStick.transform.localPosition = new Vector3(this.objectToStick.transform.localPosition.x, this.objectToStick.transform.localPosition.y, -1f);
        iTween.MoveTo(this.objectToStick, hash);
        this.objectToStick.transform.collider.enabled = true;
        yield return new WaitForSeconds(0f);
    }

    private IEnumerator moveTiggeredObjectToBack(GameObject destroyedObj, GameObject objectToStick)
    {
        // The triggering object must carry an EnemyCollisionScript; its SoldierMount coroutine
        // runs on this component.
        StartCoroutine(destroyedObj.GetComponent<EnemyCollisionScript>().SoldierMount());
        yield return new WaitForSeconds(0.5f);
        if (destroyedObj.transform.FindChild("blast") != null)
        {
            destroyedObj.transform.FindChild("blast").gameObject.SetActive(true);
        }
        if (destroyedObj.transform.FindChild("driver") != null)
        {
            destroyedObj.transform.FindChild("driver").gameObject.SetActive(false);
        }
        // Only a wreck whose blast has an animator plays Blast and slides 2000 units right over 8
        // seconds.
        if (destroyedObj.transform.FindChild("blast") != null && destroyedObj.transform.FindChild("blast").gameObject.GetComponent<tk2dSpriteAnimator>() != null)
        {
            destroyedObj.transform.FindChild("blast").gameObject.GetComponent<tk2dSpriteAnimator>().Play("Blast");
            Hashtable hash = new Hashtable();
            hash.Add("time", 8f);
            hash.Add("delay", 0);
            hash.Add("oncomplete", "OnAnimComplete");
            hash.Add("oncompletetarget", destroyedObj);
            hash.Add("x", 2000f);
            hash.Add("y", 0);
            destroyedObj.SetActive(true);
            iTween.MoveBy(destroyedObj, hash);
        }
        objectToStick.transform.collider.enabled = true;
    }

    public void showLevelComplete()
    {
        GameObject.Find("HUD").GetComponent<HUDScript>().showLevelCompletePanel();
    }

    public void showLevelFail()
    {
        if (this.playerScript != null)
        {
            this.playerScript.stopFire();
        }
        GameObject.Find("HUD").GetComponent<HUDScript>().showLevelFailPanel();
    }

    private IEnumerator blinkEnemy()
    {
        // This flag is set here and cleared at the end, and callers start this coroutine only when
        // it is false, so one drain loop handles all stuck riders.
        this.isSoldierMounted = true;
        int attachedEnemy = 0;
        do
        {
            attachedEnemy = 0;
            int i = 0;
            while (i < base.transform.childCount)
            {
                if (base.transform.GetChild(i).gameObject.name == "enemytostick")
                {
                    // Each stuck rider costs 2 health per pass and 0.2 seconds of blinking; with
                    // three riders a pass takes about 0.6 seconds and removes 6 health.
                    this.trainCurrentHealth = this.trainCurrentHealth - 2;
                    if (this.trainCurrentHealth < 0)
                    {
                        // Clamps health at 0 and shows the fail panel at once, without the delay
                        // used for trigger damage.
                        this.trainCurrentHealth = 0;
                        this.showLevelFail();
                    }
                    GameObject.Find("trainHealth").GetComponent<TextMesh>().text = this.trainCurrentHealth.ToString();
                    attachedEnemy++;
                    base.gameObject.GetComponent<tk2dSprite>().color = (this.blinkCount % 2 == 0 ? Color.red : Color.white);
                    this.blinkCount++;
                    yield return new WaitForSeconds(0.1f);
                    base.gameObject.GetComponent<tk2dSprite>().color = (this.blinkCount % 2 == 0 ? Color.red : Color.white);
                    this.blinkCount++;
                    yield return new WaitForSeconds(0.1f);
                }
                i++;
            }
        }
        while (attachedEnemy > 0);
        base.gameObject.GetComponent<tk2dSprite>().color = Color.white;
        this.isSoldierMounted = false;
        this.blinkCount = 0;
    }

    private IEnumerator blinkTile(GameObject tileSprite)
    {
        // Count is a field shared by every running blinkTile. One run tints red at 0 and white at
        // 1, waiting 0.2 seconds after each, then sets Count back to 0.
        while (this.Count != 2)
        {
            if (tileSprite != null)
            {
                tileSprite.GetComponent<tk2dSprite>().color = (this.Count % 2 == 0 ? Color.red : Color.white);
            }
            this.Count++;
            yield return new WaitForSeconds(0.2f);
        }
        this.Count = 0;
    }
}
