/*
 * Drives an upgrade screen. On load it reads five stored upgrade items from PreferenceManager and
 * fills each row's price, level label and progress bar. Three rows can be bought: train health,
 * rate of fire and bullet damage. Each purchase handler reloads the stored item, checks the coin
 * balance against its stored price, raises the level, stores the next level's price, saves the
 * item and deducts the price of the level reached. The two grenade rows only show a text for two
 * seconds. The getValuefor switch methods map a target level to its cost, and the other buttons
 * change scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UpgradeDataScript : MonoBehaviour
{
    public GameObject DialogPanel;
    public GameObject GernadeDamageBar;
    public GameObject MaxGernadePayLoadBar;
    public GameObject TrainHealthUpgradeBar;
    public GameObject RateOfFireBar;
    public GameObject BulletDamageBar;
    public GameObject comingSoonText;
    public TextMesh totalCoins;

    public TextMesh CoinsForGernadeDamage;
    public TextMesh CoinsForMaxGernadePayLoad;
    public TextMesh CoinsForTrainHealthUpgrade;
    public TextMesh CoinsForRateOfFire;
    public TextMesh CoinsForBulletDamage;

    public TextMesh GernadeDamageLevel;
    public TextMesh MaxGernadePayLoadLevel;
    public TextMesh TrainHealthUpgradeLevel;
    public TextMesh RateOfFireLevel;
    public TextMesh BulletDamageLevel;
    /// <summary>
    /// Levels captured in Start. setUpgradeValues writes bulletDamageCurrentLevel back into the
    /// stored bullet damage item.
    /// </summary>
    private int bulletDamageCurrentLevel;
    private int gernadeDamageCurrentLevel;
    private int rateOfFireUpgradeCurrentLevel;
    private int maxGernadePayloadCurrentLevel;
    private int trainHealthUpgradeCurrentLevel;
    public GameObject NextButton;

    /// <summary>
    /// Scratch reference shared by every method. Each use first reloads it from PreferenceManager,
    /// so no value carries over from one method to the next.
    /// </summary>
    UpgradeItemsBO itemToUpgrade;
    void Start()
    {
        // The analytics event name is built as LEVEL, the current level number, a colon, then
        // UPGRADE.
        GAEventsLog.logLevelDesignEvent(GAEventsLog.GA_EVENTS.LEVEL + Constant.CURRENT_LEVEL + ":" + GAEventsLog.GA_EVENTS.UPGRADE);
        // The flag is cleared here, so the Next button appears for this load only; later loads
        // stay hidden unless something sets the flag again.
        if (Constant.isLevelSelected)
        {
            Constant.isLevelSelected = false;
            NextButton.SetActive(true);
        }
        Constant.Current_Scene = Constant.Scenes.UpgradeScene;
        totalCoins.text = PreferenceManager.GetGameCoins().ToString();

        // Each block shows the price, or "MAX" once the current level reaches maxLevel. The
        // grenade blocks show the stored price without that MAX test.
        itemToUpgrade = PreferenceManager.getBulletDamage();
        CoinsForBulletDamage.text = itemToUpgrade.getCurrentLevel() >= itemToUpgrade.getMaxLevel() ? "MAX" : itemToUpgrade.getRequiredCoins().ToString();
        BulletDamageLevel.text = itemToUpgrade.getCurrentLevel().ToString();
        bulletDamageCurrentLevel = itemToUpgrade.getCurrentLevel();
        // The float casts matter: with integer division the ratio would be 0 below max. The bar's
        // x scale is current/max, so level 3 of 5 gives 0.6, while y and z keep their existing
        // values.
        BulletDamageBar.transform.localScale = new Vector3(((float)itemToUpgrade.getCurrentLevel() / (float)itemToUpgrade.getMaxLevel()), BulletDamageBar.transform.localScale.y, BulletDamageBar.transform.localScale.z);

        itemToUpgrade = PreferenceManager.getGernadeDamage();
        CoinsForGernadeDamage.text = itemToUpgrade.getRequiredCoins().ToString();
        GernadeDamageLevel.text = itemToUpgrade.getCurrentLevel().ToString();
        gernadeDamageCurrentLevel = itemToUpgrade.getCurrentLevel();
        GernadeDamageBar.transform.localScale = new Vector3(((float)itemToUpgrade.getCurrentLevel() / (float)itemToUpgrade.getMaxLevel()), GernadeDamageBar.transform.localScale.y, GernadeDamageBar.transform.localScale.z);

        itemToUpgrade = PreferenceManager.getMaxGernadePayLoad();
        CoinsForMaxGernadePayLoad.text = itemToUpgrade.getRequiredCoins().ToString();
        MaxGernadePayLoadLevel.text = itemToUpgrade.getCurrentLevel().ToString();
        maxGernadePayloadCurrentLevel = itemToUpgrade.getCurrentLevel();
        MaxGernadePayLoadBar.transform.localScale = new Vector3(((float)itemToUpgrade.getCurrentLevel() / (float)itemToUpgrade.getMaxLevel()), MaxGernadePayLoadBar.transform.localScale.y, MaxGernadePayLoadBar.transform.localScale.z);

        itemToUpgrade = PreferenceManager.getTrainHealthUpgrade();
        CoinsForTrainHealthUpgrade.text = itemToUpgrade.getCurrentLevel() >= itemToUpgrade.getMaxLevel() ? "MAX" : itemToUpgrade.getRequiredCoins().ToString();
        TrainHealthUpgradeLevel.text = itemToUpgrade.getCurrentLevel().ToString();
        trainHealthUpgradeCurrentLevel = itemToUpgrade.getCurrentLevel();
        TrainHealthUpgradeBar.transform.localScale = new Vector3(((float)itemToUpgrade.getCurrentLevel() / (float)itemToUpgrade.getMaxLevel()), TrainHealthUpgradeBar.transform.localScale.y, TrainHealthUpgradeBar.transform.localScale.z);

        itemToUpgrade = PreferenceManager.getRateOfFire();
        CoinsForRateOfFire.text = itemToUpgrade.getCurrentLevel() >= itemToUpgrade.getMaxLevel() ? "MAX" : itemToUpgrade.getRequiredCoins().ToString();
        RateOfFireLevel.text = itemToUpgrade.getCurrentLevel().ToString();
        rateOfFireUpgradeCurrentLevel = itemToUpgrade.getCurrentLevel();
        RateOfFireBar.transform.localScale = new Vector3(((float)itemToUpgrade.getCurrentLevel() / (float)itemToUpgrade.getMaxLevel()), RateOfFireBar.transform.localScale.y, RateOfFireBar.transform.localScale.z);

    }

    /// <summary>
    /// Repaints every row from storage. For bullet damage it first overwrites the stored level with
    /// the value Start captured and saves the item back. The other rows are only displayed, not
    /// saved.
    /// </summary>
    private void setUpgradeValues()
    {
        totalCoins.text = PreferenceManager.GetGameCoins().ToString();

        itemToUpgrade = PreferenceManager.getBulletDamage();
        itemToUpgrade.setCurrentLevel(bulletDamageCurrentLevel);
        CoinsForBulletDamage.text = itemToUpgrade.getRequiredCoins().ToString();
        BulletDamageLevel.text = itemToUpgrade.getCurrentLevel().ToString();
        BulletDamageBar.transform.localScale = new Vector3(((float)itemToUpgrade.getCurrentLevel() / (float)itemToUpgrade.getMaxLevel()), BulletDamageBar.transform.localScale.y, BulletDamageBar.transform.localScale.z);
        PreferenceManager.setBulletDamage(itemToUpgrade);

        itemToUpgrade = PreferenceManager.getGernadeDamage();
        CoinsForGernadeDamage.text = itemToUpgrade.getRequiredCoins().ToString();
        GernadeDamageLevel.text = itemToUpgrade.getCurrentLevel().ToString();
        GernadeDamageBar.transform.localScale = new Vector3(((float)itemToUpgrade.getCurrentLevel() / (float)itemToUpgrade.getMaxLevel()), GernadeDamageBar.transform.localScale.y, GernadeDamageBar.transform.localScale.z);

        itemToUpgrade = PreferenceManager.getMaxGernadePayLoad();
        CoinsForMaxGernadePayLoad.text = itemToUpgrade.getRequiredCoins().ToString();
        MaxGernadePayLoadLevel.text = itemToUpgrade.getCurrentLevel().ToString();
        MaxGernadePayLoadBar.transform.localScale = new Vector3(((float)itemToUpgrade.getCurrentLevel() / (float)itemToUpgrade.getMaxLevel()), MaxGernadePayLoadBar.transform.localScale.y, MaxGernadePayLoadBar.transform.localScale.z);

        itemToUpgrade = PreferenceManager.getTrainHealthUpgrade();
        CoinsForTrainHealthUpgrade.text = itemToUpgrade.getRequiredCoins().ToString();
        TrainHealthUpgradeLevel.text = itemToUpgrade.getCurrentLevel().ToString();
        TrainHealthUpgradeBar.transform.localScale = new Vector3(((float)itemToUpgrade.getCurrentLevel() / (float)itemToUpgrade.getMaxLevel()), TrainHealthUpgradeBar.transform.localScale.y, TrainHealthUpgradeBar.transform.localScale.z);

        itemToUpgrade = PreferenceManager.getRateOfFire();
        CoinsForRateOfFire.text = itemToUpgrade.getRequiredCoins().ToString();
        RateOfFireLevel.text = itemToUpgrade.getCurrentLevel().ToString();
        RateOfFireBar.transform.localScale = new Vector3(((float)itemToUpgrade.getCurrentLevel() / (float)itemToUpgrade.getMaxLevel()), RateOfFireBar.transform.localScale.y, RateOfFireBar.transform.localScale.z);
    }

    /// <summary>
    /// These arrays hold the same prices as the getValuefor switch tables below, with index 0
    /// matching level 1. For example, rateOfFire_reqCoins[2] and getValueforRateOfFire(3) are both
    /// 10000, and grenadeAmount_reqCoins matches getValueforMaxGernadePayLoad.
    /// </summary>
    public static class UpgradsData
    {
        //rate of fire
        public static readonly int[] rateOfFire_reqCoins = new int[] { 0,                       6500,                         10000,                         21000,                          36000,                          53000,                          96000,                          180000,                          280000,                          500000,                          800000 };

        //bullet damage
        public static readonly int[] bulletDamage_reqCoins = new int[] { 0,           10000,      36000,                 96000,                         280000,                      800000 };

        //grenadeAmount
        public static readonly int[] grenadeAmount_reqCoins = new int[] {   0,           5000,         8800,            18000,         31000,           47000,      72000,         98000,         150000,            230000,        350000  };

        //grenadeDamage
        public static readonly int[] grenadeDamage_reqCoins = new int[] {   0,           8800,         31000,         72000,          150000,      350000 };

        //trainArmer
        public static readonly int[] trainArmer_reqCoins = new int[] {      0,         8800,      31000,        72000,          150000,       350000 };
    }
    /// <summary>
    /// Changes no upgrade. It shows comingSoonText and starts the coroutine that hides it again.
    /// </summary>
    public void GernadeDamageButtonAction()
    {

        comingSoonText.gameObject.SetActive(true);
        StartCoroutine(hideComingSoonText());
     
    }

    /// <summary>
    /// Activates the text, waits two seconds of scaled game time, then deactivates it.
    /// </summary>
    IEnumerator hideComingSoonText()
    {
        comingSoonText.gameObject.SetActive(true);
        yield return new WaitForSeconds(2);
        comingSoonText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Yes button of the not-enough-coins dialog that the purchase handlers open. It records Store
    /// as the current scene and loads the store.
    /// </summary>
    public void DialogYesBtnAction()
    {
        Constant.Current_Scene = Constant.Scenes.Store;
        Application.LoadLevel(Constant.SceneNames.Store);
    }
    /// <summary>
    /// The scene name comes from the current episode and level; for example, episode 1, level 3
    /// gives "ep1lvl3". The button is only shown when Start found isLevelSelected set.
    /// </summary>
    public void nextbuttonPressed()
    {
        Application.LoadLevel("ep" + Constant.CURRENT_EPISODE + "lvl" + Constant.CURRENT_LEVEL);
    }
    /// <summary>
    /// Closes the not-enough-coins dialog without changing scene or coins.
    /// </summary>
    public void DialogNoBtnAction()
    {
        DialogPanel.SetActive(false);
    }

    /// <summary>
    /// Like the grenade damage button, it only shows comingSoonText for two seconds.
    /// </summary>
    public void MaxGernadePayLoadButtonAction()
    {
        comingSoonText.gameObject.SetActive(true);
        StartCoroutine(hideComingSoonText());
    }

    public void TrainHealthUpgradeButtonAction()
    {
        // Hides any coming-soon text left from a grenade button before the purchase runs.
        if (comingSoonText.gameObject != null)
        {
            comingSoonText.gameObject.SetActive(false);
        }
        itemToUpgrade = PreferenceManager.getTrainHealthUpgrade();
        // The test uses the item's stored requiredCoins. Each purchase sets that to the price of
        // the next level.
        if (PreferenceManager.GetGameCoins() >= itemToUpgrade.getRequiredCoins())
        {
            // At max level nothing is charged or saved, even with enough coins; only the label is
            // set to MAX.
            if (itemToUpgrade.getCurrentLevel() < itemToUpgrade.getMaxLevel())
            {
        GAEventsLog.logLevelDesignEvent(GAEventsLog.GA_EVENTS.LEVEL + Constant.CURRENT_LEVEL + ":" + GAEventsLog.GA_EVENTS.UPGRADE + ":" + GAEventsLog.GA_EVENTS.TRAIN_HEALTH_UPGRADE);
                itemToUpgrade.setCurrentLevel(itemToUpgrade.getCurrentLevel() + 1);
                // Looks one level ahead: after the level becomes n, tempValue is the price of
                // level n+1. It is shown as the next cost unless n has reached maxLevel.
                int tempValue = getValueforTrainHealthUpgrade(itemToUpgrade.getCurrentLevel() + 1);
                string text = tempValue.ToString();
                if (itemToUpgrade.getCurrentLevel() >= itemToUpgrade.getMaxLevel())
                {
                    text = "MAX";
                }
                CoinsForTrainHealthUpgrade.text = text;
                TrainHealthUpgradeLevel.text = itemToUpgrade.getCurrentLevel().ToString();
                TrainHealthUpgradeBar.transform.localScale = new Vector3(((float)itemToUpgrade.getCurrentLevel() / (float)itemToUpgrade.getMaxLevel()), TrainHealthUpgradeBar.transform.localScale.y, TrainHealthUpgradeBar.transform.localScale.z);
                // The next price is stored and the price of the level just reached is deducted. For
                // example, going from level 1 to 2 deducts 8800 and stores 31000 as the next price.
                itemToUpgrade.setRequiredCoins(tempValue);
                // The item is saved before the coins are deducted. addGameCoins receives a
                // negative amount to subtract the price.
                PreferenceManager.setTrainHealthUpgrade(itemToUpgrade);
                PreferenceManager.addGameCoins(-getValueforTrainHealthUpgrade(itemToUpgrade.getCurrentLevel()));
                totalCoins.text = PreferenceManager.GetGameCoins().ToString();
            }
            else
            {
                CoinsForTrainHealthUpgrade.text = "MAX";
            }
        }
        else
        {
            // Not enough coins: the dialog lets the player go to the store or close it.
            DialogPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same steps as the train health purchase, using the rate-of-fire table. Example: stored level
    /// 2, stored price 10000, balance 12000. The level becomes 3, getValueforRateOfFire(4) = 21000
    /// is stored as the next price, and getValueforRateOfFire(3) = 10000 is deducted, leaving 2000.
    /// </summary>
    public void RateOfFireButtonAction()
    {
        if (comingSoonText.gameObject != null)
        {
            comingSoonText.gameObject.SetActive(false);
        }
        itemToUpgrade = PreferenceManager.getRateOfFire();
        if (PreferenceManager.GetGameCoins() >= itemToUpgrade.getRequiredCoins())
        {
            if (itemToUpgrade.getCurrentLevel() < itemToUpgrade.getMaxLevel())
            {
            GAEventsLog.logLevelDesignEvent(GAEventsLog.GA_EVENTS.LEVEL + Constant.CURRENT_LEVEL + ":" + GAEventsLog.GA_EVENTS.UPGRADE + ":" + GAEventsLog.GA_EVENTS.RATE_OF_FIRE);
                itemToUpgrade.setCurrentLevel(itemToUpgrade.getCurrentLevel() + 1);
                int tempValue = getValueforRateOfFire(itemToUpgrade.getCurrentLevel() + 1);
                string text = tempValue.ToString();
                if (itemToUpgrade.getCurrentLevel() >= itemToUpgrade.getMaxLevel())
                {
                    text = "MAX";
                }
                CoinsForRateOfFire.text = text;
                RateOfFireLevel.text = itemToUpgrade.getCurrentLevel().ToString();
                RateOfFireBar.transform.localScale = new Vector3(((float)itemToUpgrade.getCurrentLevel() / (float)itemToUpgrade.getMaxLevel()), RateOfFireBar.transform.localScale.y, RateOfFireBar.transform.localScale.z);
                itemToUpgrade.setRequiredCoins(tempValue);
                PreferenceManager.setRateOfFire(itemToUpgrade);
                PreferenceManager.addGameCoins(-getValueforRateOfFire(itemToUpgrade.getCurrentLevel()));
                totalCoins.text = PreferenceManager.GetGameCoins().ToString();
            }
            else
            {
                CoinsForRateOfFire.text = "MAX";
            }
        }
        else
        {
            DialogPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same steps, using the bullet damage table. Example: level 5 becomes 6 and 800000 is
    /// deducted. If the item's maxLevel is 6, the label reads MAX, and the stored next price is
    /// getValueforBulletDamage(7), which falls to the default of 0.
    /// </summary>
    public void BulletDamageButtonAction()
    {
        if (comingSoonText.gameObject != null)
        {
            comingSoonText.gameObject.SetActive(false);
        }
        itemToUpgrade = PreferenceManager.getBulletDamage();
        if (PreferenceManager.GetGameCoins() >= itemToUpgrade.getRequiredCoins())
        {
            if (itemToUpgrade.getCurrentLevel() < itemToUpgrade.getMaxLevel())
            {
            GAEventsLog.logLevelDesignEvent(GAEventsLog.GA_EVENTS.LEVEL + Constant.CURRENT_LEVEL + ":" + GAEventsLog.GA_EVENTS.UPGRADE + ":" + GAEventsLog.GA_EVENTS.BULLET_DAMAGE);
                itemToUpgrade.setCurrentLevel(itemToUpgrade.getCurrentLevel() + 1);
                int tempValue = getValueforBulletDamage(itemToUpgrade.getCurrentLevel() + 1);
                string text = tempValue.ToString();
                if (itemToUpgrade.getCurrentLevel() >= itemToUpgrade.getMaxLevel())
                {
                    text = "MAX";
                }
                CoinsForBulletDamage.text = text;
                BulletDamageLevel.text = itemToUpgrade.getCurrentLevel().ToString();
                BulletDamageBar.transform.localScale = new Vector3(((float)itemToUpgrade.getCurrentLevel() / (float)itemToUpgrade.getMaxLevel()), BulletDamageBar.transform.localScale.y, BulletDamageBar.transform.localScale.z);
                itemToUpgrade.setRequiredCoins(tempValue);
                PreferenceManager.setBulletDamage(itemToUpgrade);
                // Must follow setCurrentLevel, because the deduction prices the level just
                // reached.
                PreferenceManager.addGameCoins(-getValueforBulletDamage(itemToUpgrade.getCurrentLevel()));
                totalCoins.text = PreferenceManager.GetGameCoins().ToString();
            }
            else
            {
                CoinsForBulletDamage.text = "MAX";
            }
        }
        else
        {
            DialogPanel.SetActive(true);
        }
    }
    /// <summary>
    /// Records Store as the current scene, calls AdManager.showAdmob, then loads LevelMenu.
    /// doneButtonAction below repeats the same three steps.
    /// </summary>
    public void BackButtonPressed()
    {
        Constant.Current_Scene = Constant.Scenes.Store;
        AdManager.showAdmob();
        Application.LoadLevel("LevelMenu");
    }
    public void doneButtonAction()
    {
        Constant.Current_Scene = Constant.Scenes.Store;
        AdManager.showAdmob();
        Application.LoadLevel("LevelMenu");
    }
    /// <summary>
    /// Only records Store as the current scene; it loads nothing and changes no upgrade.
    /// </summary>
    public void resetButtonAction()
    {
        Constant.Current_Scene = Constant.Scenes.Store;
    }

    /// <summary>
    /// Cost of reaching the given rate-of-fire level. Level 1, and any level outside 1 to 11,
    /// returns 0, so asking for the level after the last table entry returns 0.
    /// </summary>
    private int getValueforRateOfFire(int level)
    {
        switch(level)
        {
            case 1:
                return 0;
            case 2:
               return 6500;
             case 3:
                return 10000;
            case 4:
                return 21000;
             case 5:
                return 36000;
            case 6:
                return 53000;
             case 7:
                return 96000;
            case 8:
                return 180000;
             case 9:
                return 280000;
            case 10:
                return 500000;
            case 11:
                return 800000;
            default:
                return 0;

        }
      
    }

    /// <summary>
    /// Bullet damage costs for levels 2 to 6. Level 1 and anything outside 1 to 6 return 0.
    /// </summary>
    private int getValueforBulletDamage(int level)
    {
        switch (level)
        {
            case 1:
                return 0;
            case 2:
                return 10000;
            case 3:
                return 36000;
            case 4:
                return 96000;
            case 5:
                return 280000;
            case 6:
                return 800000;
           default:
                return 0;

        }
    }
    /// <summary>
    /// Grenade payload costs for levels 2 to 11, matching grenadeAmount_reqCoins. Other levels
    /// return 0.
    /// </summary>
    private int getValueforMaxGernadePayLoad(int level)
    {
        switch (level)
    {
            case 1:
                return 0;
            case 2:
               return 5000;
             case 3:
                return 8800;
            case 4:
                return 18000;
             case 5:
                return 31000;
            case 6:
                return 47000;
             case 7:
                return 72000;
            case 8:
                return 98000;
             case 9:
                return 150000;
            case 10:
                return 230000;
            case 11:
                return 350000;
            default:
                return 0;

        }
    }
    /// <summary>
    /// Grenade damage costs for levels 2 to 6, the same numbers as the train health table.
    /// </summary>
    private int getValueforGernadeDamage(int level)
    {
        switch (level)
        {
            case 1:
                return 0;
            case 2:
                return 8800;
            case 3:
                return 31000;
            case 4:
                return 72000;
            case 5:
                return 150000;
            case 6:
                return 350000;
              default:
                return 0;

        }
    }
    /// <summary>
    /// Train health costs for levels 2 to 6. Other levels return 0, which is the next price stored
    /// when a purchase goes past level 5.
    /// </summary>
    private int getValueforTrainHealthUpgrade(int level)
    {
        switch (level)
        {
            case 1:
                return 0;
            case 2:
                return 8800;
            case 3:
                return 31000;
            case 4:
                return 72000;
            case 5:
                return 150000;
            case 6:
                return 350000;
            default:
                return 0;

        }
    }
}
