/*
 * Runs a coin-purchase screen. On start it shows the next button if a level was just selected, and
 * clears that flag. It then finds the InAppHandler object, marks the scene as BuyCoin, initializes
 * purchasing, shows the coin balance and logs an analytics event for the current level. While
 * enabled it listens to the handler's static ad-status and cash-purchased events, and a purchase
 * refreshes both coin labels. Navigation methods load either the current episode's level or the
 * level store.
 */
using UnityEngine;

public class InAppScreenHandler : MonoBehaviour {
    public  TextMesh currentCurrency;

    public TextMesh containerCurrency;

    [SerializeField]
    GameObject MainContainer;

    [SerializeField]
    GameObject NextButton;

    InAppHandler inapp;

	// Use this for initialization
	void Start () {
	
        // Clearing the flag shows the next button once per selection; a later visit shows it only
        // if the flag is set again.
        if (Constant.isLevelSelected) 
        {
            Constant.isLevelSelected = false;
            NextButton.SetActive(true);
        }
        
        inapp = GameObject.Find("InAppHandler").GetComponent<InAppHandler>();
        Constant.Current_Scene = Constant.Scenes.BuyCoin;

        InAppHandler.initialize();

        reloadCash();
        GAEventsLog.logLevelDesignEvent(GAEventsLog.GA_EVENTS.LEVEL+Constant.CURRENT_LEVEL+":"+GAEventsLog.GA_EVENTS.INAPP);
	}
    void OnEnable()
    {
        // Each subscription is removed in OnDisable, so the static events stop calling this screen
        // once it is disabled or destroyed.
        InAppHandler.AdStatusRecieved += AdStatus;
        InAppHandler.CashPurchased += updateCash;
    }
    void OnDisable()
    {
        InAppHandler.AdStatusRecieved -= AdStatus;
        InAppHandler.CashPurchased -= updateCash;
    }

    private void updateCash(int c)
    {
        
        print("cash bought" + c.ToString());
        reloadCash();

    }
    void reloadCash() 
    {
        // Both labels come from the one stored coin count, so they always show the same number.
        containerCurrency.text = currentCurrency.text = PreferenceManager.GetGameCoins().ToString();
    }
    private void AdStatus(bool status) 
    {
        print("Ad Status = "+status.ToString());
        // Only a true status changes anything: ads are marked removed and the banner is hidden.
        // False leaves ad state as it was.
        if (status)
        {
            AdManager.AdsRemoved = true;
            AdManager.hideAdmob();
        }
    }
    void Offer1Selected() { inapp.Purchase_Cash1(); }
    void Offer2Selected() { inapp.Purchase_Cash2(); }
    void Offer3Selected() { inapp.Purchase_Cash3(); }
    void Offer4Selected() { inapp.Purchase_Cash4(); }
    void Offer5Selected() { inapp.Purchase_Cash5(); }
    void Offer6Selected() { inapp.Purchase_Cash6(); }
    void restorePurchase() { inapp.restorePurchase(); }
    void removeADs() { inapp.Purchase_AdRemoval(); }
	public void nextbuttonPressed() 
    {
        // Scene names follow "ep{episode}lvl{level}"; for example, episode 2, level 5 loads
        // "ep2lvl5".
        Application.LoadLevel("ep"+Constant.CURRENT_EPISODE+"lvl"+Constant.CURRENT_LEVEL);
    }
    void resetAds() {  }
    public void BackButtonPressed()
    {
        Constant.Current_Scene = Constant.Scenes.Store;
        AdManager.showAdmob();
        Application.LoadLevel("SceneLevelStore");
    }
}
